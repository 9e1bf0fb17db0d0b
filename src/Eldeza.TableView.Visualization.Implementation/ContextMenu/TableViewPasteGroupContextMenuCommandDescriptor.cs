/*
 * Describes the paste-group entry, with the PasteGroup caption from the visualization Strings and
 * the paste image.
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
    /// The subgroup paste descriptor has the same caption and image, so only Id separates the two
    /// entries.
    /// </summary>
    public sealed class TableViewPasteGroupContextMenuCommandDescriptor :
        IContextMenuCommandDescriptor<ITableViewTreeItem>
    {
        /// <inheritdoc/>
        public string Id => "TableViewPasteGroupContextMenuCommand";

        public string Name => Strings.PasteGroup;

        public Bitmap Icon => Images.Paste;

        public ILocation Location { get; } = new RootLocation();
    }
}
