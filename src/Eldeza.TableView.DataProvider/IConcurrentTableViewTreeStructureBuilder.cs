using System.Threading;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PropertyValueInfo;
using Eldeza.TableView.DataProvider.Data;
using Eldeza.TableView.DataProvider.Tree;

namespace Eldeza.TableView.DataProvider;

/// <summary>
/// Builds the row tree of a table view profile from the instances of its groups.
/// </summary>
internal interface IConcurrentTableViewTreeStructureBuilder
{
    /// <summary>
    /// The groups' instances grouped into rows, with their column values, validation and counters.
    /// </summary>
    TableViewTreeStructure Build(InstanceId profileProductId, TableViewProfile tableViewProfile, InstancesInGroups instancesInGroups,
        IPropertyValueInfoProvider valueInfoProvider, CancellationToken cancellationToken);
}
