/*
 * Lists the counters that apply to a table view tree item by walking from it up through its
 * parents. Each group item gives a counter with its id and name, the profile root gives the global
 * counter, and other items give none.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TableView.Visualization.Implementation.TreeItems;
using Eldeza.TableView.Visualization.TreeItems;
using Eldeza.TemplateConfigurationTreeView;

namespace Eldeza.TableView.Visualization.Implementation;

internal sealed class TableViewGroupCountersProvider : ITableViewGroupCountersProvider
{
    /// <summary>
    /// Has no source item, so ProvideCounters is empty and ProvideGlobalCounter throws, because
    /// Last finds no element.
    /// </summary>
    public static readonly TableViewGroupCountersProvider Default = new();

    private readonly ITemplateConfigurationTreeViewItem? _sourceTreeItem;

    public TableViewGroupCountersProvider(ITableViewTreeItem sourceTreeItem)
    {
        Guard.ThrowIf.Argument.IsNull(sourceTreeItem, nameof(sourceTreeItem));

        _sourceTreeItem = sourceTreeItem;
    }

    private TableViewGroupCountersProvider()
    {
        _sourceTreeItem = null;
    }

    public IEnumerable<GroupCounter> ProvideCounters()
    {
        // Порядок развёртывания общего счётчика и счётчиков конкретных групп - обратный.
        // Сначала общий.
        return TraverseCountersToTop().Reverse();
    }

    /// <summary>
    /// The walk goes upward, so its last counter is the top-most one.
    /// </summary>
    public GroupCounter ProvideGlobalCounter()
    {
        return TraverseCountersToTop().Last();
    }

    /// <summary>
    /// Lazy, so each enumeration walks the tree again. Example: group G2 inside group G1 under
    /// profile P yields G2, G1, then the global counter.
    /// </summary>
    private IEnumerable<GroupCounter> TraverseCountersToTop()
    {
        var currentTreeItem = _sourceTreeItem;
        while (currentTreeItem is not null)
        {
            if (currentTreeItem is TableViewGroupTreeItemBase groupTreeItem)
            {
                yield return new GroupCounter(groupTreeItem.Id, groupTreeItem.Name.Text);
            }
            else if (currentTreeItem is TableViewProfileRootTreeItem profileRootTreeItem)
            {
                yield return new GroupCounter(profileRootTreeItem.ProfileId.AsUntyped(),
                    Eldeza.ModelsRepository.BasicData.Resources.Strings.GlobalCounter);
            }

            currentTreeItem.TryGetParent(out currentTreeItem);
        }
    }
}
