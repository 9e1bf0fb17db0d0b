/*
 * Describes the move-down entry for groups, with the common MoveDown caption and the down-arrow
 * image.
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
    /// Shares Name and Icon with the column move-down descriptor, so the Id string is what
    /// separates the two menu commands.
    /// </summary>
    public sealed class TableViewDownGroupContextMenuCommandDescriptor :
        IContextMenuCommandDescriptor<ITableViewTreeItem>
    {
        /// <inheritdoc/>
        public string Id => "TableViewDownGroupContextMenuCommand";

        public string Name => Strings.MoveDown;

        public Bitmap Icon => Images.ArrowDown16;

        public ILocation Location { get; } = new RootLocation();
    }
}
