/*
 * Describes the move-up entry for groups, with the common MoveUp caption and the up-arrow image.
 */
namespace Eldeza.TableView.Visualization.Implementation.ContextMenu
{
    using System.Drawing;
    using Eldeza.ClientUI.CommonControls.Resources;
    using Eldeza.ContextMenu;
    using Strings = Eldeza.ClientUI.CommonControls.Resources.Strings;
    using Eldeza.TableView.Visualization.Resources;
    using Eldeza.TableView.Visualization.TreeItems;

    /// <summary>
    /// The Id string is the only value not shared with the column move-up descriptor.
    /// </summary>
    public sealed class TableViewUpGroupContextMenuCommandDescriptor :
        IContextMenuCommandDescriptor<ITableViewTreeItem>
    {
        /// <inheritdoc/>
        public string Id => "TableViewUpGroupContextMenuCommand";

        public string Name => Strings.MoveUp;

        public Bitmap Icon => Images.ArrowUp16;

        public ILocation Location { get; } = new RootLocation();
    }
}
