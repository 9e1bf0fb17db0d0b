using System.Threading;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PropertyValueInfo;
using Eldeza.TableView.DataProvider.Data;

namespace Eldeza.TableView.DataProvider;

/// <summary>
/// Calculates a table view profile's document rows over the instances given (written from its class and call logger).
/// </summary>
public interface IConcurrentTableViewDocumentRowsCalculator
{
    /// <summary>
    /// The rows laid out of the tree the profile gives for the instances.
    /// </summary>
    TableViewDocumentRows Calculate(ProductId profileProductId, TableViewProfile profile, InstancesCollection instances,
        IPropertyValueInfoProvider valueInfoProvider, CancellationToken cancellationToken);
}
