/*
 * Describes the move-down entry for columns, reusing the common MoveDown caption and the
 * down-arrow image.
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
    /// Name and Icon match the group move-down descriptor, so only Id tells the two commands apart.
    /// </summary>
    public sealed class TableViewDownColumnContextMenuCommandDescriptor :
        IContextMenuCommandDescriptor<ITableViewTreeItem>
    {
        /// <inheritdoc/>
        public string Id => "TableViewDownColumnContextMenuCommand";

        public string Name => Strings.MoveDown;

        public Bitmap Icon => Images.ArrowDown16;

        public ILocation Location { get; } = new RootLocation();
    }
}
