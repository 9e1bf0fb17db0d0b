/*
 * Describes the remove-filter entry, with the RemoveFilter caption and the shared cross image.
 */
namespace Eldeza.TableView.Visualization.Implementation.ContextMenu
{
    using System.Drawing;
    using Eldeza.ClientUI.CommonControls.Resources;
    using Eldeza.ContextMenu;
    using Strings = Eldeza.TableView.Visualization.Resources.Strings;
    using Eldeza.TableView.Visualization.Resources;
    using Eldeza.TableView.Visualization.TreeItems;

    public sealed class TableViewRemoveFilterContextMenuCommandDescriptor :
        IContextMenuCommandDescriptor<ITableViewTreeItem>
    {
        /// <inheritdoc/>
        public string Id => "TableViewRemoveFilterContextMenuCommand";

        public string Name => Strings.RemoveFilter;

        public Bitmap Icon => Images.Cross16;

        /// <summary>
        /// Get-only, so the RootLocation assigned at construction stays for the descriptor's
        /// lifetime.
        /// </summary>
        public ILocation Location { get;  } = new RootLocation();
    }
}
