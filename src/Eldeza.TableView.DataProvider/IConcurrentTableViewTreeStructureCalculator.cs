using System.Threading;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PropertyValueInfo;
using Eldeza.TableView.DataProvider.Data;
using Eldeza.TableView.DataProvider.Tree;

namespace Eldeza.TableView.DataProvider;

/// <summary>
/// Calculates the row tree of a table view profile over the instances given.
/// </summary>
public interface IConcurrentTableViewTreeStructureCalculator
{
    /// <summary>
    /// The instances filtered by the profile's groups and grouped into rows.
    /// </summary>
    TableViewTreeStructure Calculate(ProductId profileProductId, TableViewProfile profile, InstancesCollection instances,
        IPropertyValueInfoProvider valueInfoProvider, CancellationToken cancellationToken);
}
