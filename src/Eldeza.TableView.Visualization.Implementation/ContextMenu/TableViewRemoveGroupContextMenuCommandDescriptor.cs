/*
 * Supplies the fixed Id, label, icon and menu placement of the Remove group command for table view
 * tree items.
 */
namespace Eldeza.TableView.Visualization.Implementation.ContextMenu
{
    using System.Drawing;
    using Eldeza.ClientUI.CommonControls.Resources;
    using Eldeza.ContextMenu;
    using Strings = Eldeza.TableView.Visualization.Resources.Strings;
    using Eldeza.TableView.Visualization.Resources;
    using Eldeza.TableView.Visualization.TreeItems;

    /// <summary>
    /// Descriptor for removing a group.
    /// </summary>
    public sealed class TableViewRemoveGroupContextMenuCommandDescriptor :
        IContextMenuCommandDescriptor<ITableViewTreeItem>
    {
        /// <inheritdoc/>
        public string Id => "TableViewRemoveGroupContextMenuCommand";

        /// <summary>
        /// The Strings alias here resolves to the visualization resources, not the common controls
        /// strings.
        /// </summary>
        public string Name => Strings.RemoveGroup;

        /// <summary>
        /// Same cross icon as the remove column and filter commands.
        /// </summary>
        public Bitmap Icon => Images.Cross16;

        /// <summary>
        /// Each descriptor instance keeps its own RootLocation, built once when the object is
        /// constructed.
        /// </summary>
        public ILocation Location { get; } = new RootLocation();
    }
}
