using System.Threading;
using Eldeza.TableView.DataProvider.Data;

namespace Eldeza.TableView.DataProvider;

/// <summary>
/// Applies the filters of a table view profile's groups.
/// </summary>
internal interface IConcurrentTableViewProfileFiltersApplier
{
    /// <summary>
    /// The instances each group of the profile takes.
    /// </summary>
    InstancesInGroups Apply(InstancesCollection instances, TableViewProfile profile, CancellationToken cancellationToken);
}
