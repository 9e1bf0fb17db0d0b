/*
 * A placeholder root tree item that adds no members of its own and relies entirely on its base
 * class, built from the Loading resource string.
 */
using Eldeza.Infrastructure.Model;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.TableView.Visualization.Implementation.Resources;
using Eldeza.TableView.Visualization.TreeItems;
using Eldeza.TemplateConfigurationTreeView;
using Eldeza.Windows.Input.TreeViewItem;
using Prisarix.Common.Guard;

namespace Eldeza.TableView.Visualization.Implementation.TreeItems
{
    internal sealed class EmptyTableViewProfileRootTreeItem :
        TemplateConfigurationTreeViewItemBase<FilteringTreeViewItemNode>,
        ITableViewTreeItem
    {
        /// <summary>
        /// Passes null as the second base constructor argument, in the position where
        /// TableShapeTreeItem passes its parent.
        /// </summary>
        public EmptyTableViewProfileRootTreeItem()
            : base(Strings.Loading, null)
        {
        }
    }
}
