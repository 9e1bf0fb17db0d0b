/*
 * View model that lists the group counters visible from a table view item so they can be added to
 * a mask. The constructor reads the provider's counters twice, once as tree list items and once as
 * an id-to-name map, and it stores the global counter's id. Choosing a counter raises
 * CounterSelected with the counter's name in square brackets.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.TableView.Visualization.ViewModels;
using Prisarix.StructLinq;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Eldeza.Windows.Input;
using Eldeza.ModelsRepository.DataProvider;
using TreeViewItem = Eldeza.Windows.Input.TreeViewItem;

namespace Eldeza.TableView.Visualization.Implementation;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class TableViewCountersViewModel : ITableViewCountersViewModel
{
    public TableViewCountersViewModel(ITableViewGroupCountersProvider countersProvider)
    {
        Guard.ThrowIf.Argument.IsNull(countersProvider, nameof(countersProvider));

        Counters = ProvideCountersAsTreeListBoxItems(countersProvider);
        CountersNames = new CountersNames(countersProvider.ProvideCounters() //
            .ToConstantDictionary(static counter => counter.Id, static counter => counter.Name));

        GlobalCounterId = countersProvider.ProvideGlobalCounter().Id;
    }

    public IReadOnlyList<TreeViewItem.ITreeListBoxItem> Counters { get; }

    public TreeViewItem.ITreeListBoxItem? SelectedItem { get; set; }

    public CountersNames CountersNames { get; }

    public event EventHandler<GroupCounter>? CounterSelected;

    public InstanceId GlobalCounterId { get; }

    private IReadOnlyList<TreeViewItem.ITreeListBoxItem> ProvideCountersAsTreeListBoxItems(ITableViewGroupCountersProvider countersProvider)
    {
        return countersProvider.ProvideCounters().Select(CreateCounterTreeItem).ToList();

        CounterTreeItem CreateCounterTreeItem(GroupCounter counter)
        {
            // Each item's command ignores its own item and its parameter. It acts on whatever
            // SelectedItem holds when it runs.
            return new CounterTreeItem(counter.Name, counter.Id,
                new DelegateCommand(_ => AddCounterToMask()));
        }
    }

    private void AddCounterToMask()
    {
        // Nothing is raised unless the selected item is a counter item.
        if (SelectedItem is CounterTreeItem counterTreeItem)
        {
            CounterSelected?.Invoke(this, GetGroupCounter(counterTreeItem.CounterId, counterTreeItem.Name.Text));
        }
    }

    private static GroupCounter GetGroupCounter(InstanceId id, string name)
    {
        // Example: a counter named Size is sent as "[Size]".
        return new GroupCounter(id, $"[{name}]");
    }
}
