/*
 * Describes the move-up entry for columns, using the shared MoveUp caption and the up-arrow image.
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
    /// Name and Icon are identical to the group move-up descriptor, so only Id differs.
    /// </summary>
    public sealed class TableViewUpColumnContextMenuCommandDescriptor :
        IContextMenuCommandDescriptor<ITableViewTreeItem>
    {
        /// <inheritdoc/>
        public string Id => "TableViewUpColumnContextMenuCommand";

        public string Name => Strings.MoveUp;

        public Bitmap Icon => Images.ArrowUp16;

        public ILocation Location { get; } = new RootLocation();
    }
}
