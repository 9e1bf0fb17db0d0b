using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TemplateConfigurationTreeView;

namespace Eldeza.TableView.Visualization.Implementation.TreeItems;

internal sealed partial class TableViewConsiderableGroupTreeItem
{
    /// <summary>
    /// True when the group about to be added is the new parent itself or one of the groups above
    /// it.
    /// </summary>
    private static bool HasCycle(InstanceId addedGroupId, TableViewConsiderableGroupTreeItem newParent)
    {
        ITemplateConfigurationTreeViewItem? current = newParent;
        while (current is TableViewConsiderableGroupTreeItem group)
        {
            if (group.Id == addedGroupId)
            {
                return true;
            }

            current = group.Parent;
        }

        return false;
    }
}
