/*
 * Describes the paste-column-data entry, with the PasteColumnData caption from the visualization
 * Strings and the common paste image.
 */
namespace Eldeza.TableView.Visualization.Implementation.ContextMenu
{
    using System.Drawing;
    using Eldeza.ClientUI.CommonControls.Resources;
    using Eldeza.ContextMenu;
    using Strings = Eldeza.TableView.Visualization.Resources.Strings;
    using Eldeza.TableView.Visualization.Resources;
    using Eldeza.TableView.Visualization.TreeItems;

    public sealed class TableViewPasteColumnsDataContextMenuCommandDescriptor :
        IContextMenuCommandDescriptor<ITableViewTreeItem>
    {
        /// <inheritdoc/>
        public string Id => "TableViewPasteColumnsDataContextMenuCommand";

        /// <summary>
        /// Strings resolves through the alias to the visualization resource class.
        /// </summary>
        public string Name => Strings.PasteColumnData;

        public Bitmap Icon => Images.Paste;

        public ILocation Location { get; } = new RootLocation();
    }
}
