/*
 * Supplies the fixed Id, localized caption and icon of the copy-filter menu entry, which the
 * executor's attribute refers to by type.
 */
namespace Eldeza.TableView.Visualization.Implementation.ContextMenu
{
    using System.Drawing;
    using Eldeza.ContextMenu;
    using Strings = Eldeza.TableView.Visualization.Implementation.Resources.Strings;
    using Eldeza.TableView.Visualization.Implementation.Resources;
    using Eldeza.TableView.Visualization.Resources;
    using Eldeza.TableView.Visualization.TreeItems;

    public sealed class TableViewCopyFilterContextMenuCommandDescriptor :
        IContextMenuCommandDescriptor<ITableViewTreeItem>
    {
        /// <inheritdoc/>
        public string Id => "TableViewCopyFilterContextMenuCommand";

        /// <summary>
        /// Through the alias, Strings means the implementation-level resource class, so CopyFilter
        /// is read from there and not from the shared visualization Strings.
        /// </summary>
        public string Name => Strings.CopyFilter;

        public Bitmap Icon => Images.CopyFilter;

        /// <summary>
        /// Get-only, so the RootLocation created with the descriptor is returned on every read.
        /// </summary>
        public ILocation Location { get; } = new RootLocation();
    }
}
