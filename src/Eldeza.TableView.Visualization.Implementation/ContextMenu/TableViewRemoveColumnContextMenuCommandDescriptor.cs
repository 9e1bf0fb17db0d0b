/*
 * Describes the remove-column entry, with the RemoveColumn caption from the visualization Strings
 * and the cross image.
 */
namespace Eldeza.TableView.Visualization.Implementation.ContextMenu
{
    using System.Drawing;
    using Eldeza.ClientUI.CommonControls.Resources;
    using Eldeza.ContextMenu;
    using Strings = Eldeza.TableView.Visualization.Resources.Strings;
    using Eldeza.TableView.Visualization.Resources;
    using Eldeza.TableView.Visualization.TreeItems;

    public sealed class TableViewRemoveColumnContextMenuCommandDescriptor : 
        IContextMenuCommandDescriptor<ITableViewTreeItem>
    {
        /// <inheritdoc/>
        public string Id => "TableViewRemoveColumnContextMenuCommand";

        public string Name => Strings.RemoveColumn;

        /// <summary>
        /// The same Cross16 bitmap is used by the filter and family filter removal descriptors.
        /// </summary>
        public Bitmap Icon => Images.Cross16;

        public ILocation Location { get; } = new RootLocation();
    }
}
