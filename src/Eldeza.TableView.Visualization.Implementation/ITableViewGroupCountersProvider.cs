namespace Eldeza.TableView.Visualization.Implementation;

/// <summary>
/// The counters a tree item's mask may reference: the global counter and those of the groups above
/// the item.
/// </summary>
internal interface ITableViewGroupCountersProvider
{
    IEnumerable<GroupCounter> ProvideCounters();

    GroupCounter ProvideGlobalCounter();
}
