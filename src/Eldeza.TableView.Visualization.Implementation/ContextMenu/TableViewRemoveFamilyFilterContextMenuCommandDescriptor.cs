/*
 * Describes the entry that removes a family filter option, labelled with the RemoveOption caption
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

    public sealed class TableViewRemoveFamilyFilterContextMenuCommandDescriptor :
        IContextMenuCommandDescriptor<ITableViewTreeItem>
    {
        /// <inheritdoc/>
        public string Id => "TableViewRemoveFamilyFilterContextMenuCommand";

        /// <summary>
        /// The caption is the general RemoveOption text, not a filter-specific one.
        /// </summary>
        public string Name => Strings.RemoveOption;

        public Bitmap Icon => Images.Cross16;

        public ILocation Location { get; } = new RootLocation();
    }
}
