/*
 * Describes the paste-filter entry, whose caption and image come from the implementation-level
 * resources.
 */
namespace Eldeza.TableView.Visualization.Implementation.ContextMenu
{
    using System.Drawing;
    using Eldeza.ContextMenu;
    using Strings = Eldeza.TableView.Visualization.Implementation.Resources.Strings;
    using Eldeza.TableView.Visualization.Implementation.Resources;
    using Eldeza.TableView.Visualization.Resources;
    using Eldeza.TableView.Visualization.TreeItems;

    public sealed class TableViewPasteFilterContextMenuCommandDescriptor :
        IContextMenuCommandDescriptor<ITableViewTreeItem>
    {
        /// <inheritdoc/>
        public string Id => "TableViewPasteFilterContextMenuCommand";

        /// <summary>
        /// The alias points Strings at the implementation resources. Images also supplies a
        /// separate PasteFilter bitmap for this entry.
        /// </summary>
        public string Name => Strings.PasteFilter;

        public Bitmap Icon => Images.PasteFilter;

        public ILocation Location { get; } = new RootLocation();
    }
}
