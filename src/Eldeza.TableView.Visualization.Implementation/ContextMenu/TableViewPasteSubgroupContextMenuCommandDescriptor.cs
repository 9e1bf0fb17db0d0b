/*
 * Describes the subgroup paste entry. It reuses the PasteGroup caption and paste image, so only
 * its Id separates it from the other paste-group entry.
 */
namespace Eldeza.TableView.Visualization.Implementation.ContextMenu
{
    using System.Drawing;
    using Eldeza.ClientUI.CommonControls.Resources;
    using Eldeza.ContextMenu;
    using Strings = Eldeza.TableView.Visualization.Resources.Strings;
    using Eldeza.TableView.Visualization.Resources;
    using Eldeza.TableView.Visualization.TreeItems;

    public sealed class TableViewPasteSubgroupContextMenuCommandDescriptor :
        IContextMenuCommandDescriptor<ITableViewTreeItem>
    {
        /// <inheritdoc/>
        public string Id => "TableViewPasteSubgroupContextMenuCommand";

        public string Name => Strings.PasteGroup;

        public Bitmap Icon => Images.Paste;

        public ILocation Location { get; } = new RootLocation();
    }
}
