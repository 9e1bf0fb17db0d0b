using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;
using Eldeza.TableView.DataProvider.Data;

namespace Eldeza.ExportViewToDwg.ExportDataBuilding.TableViews;

/// <summary>
/// Collects the instances of a product at every level of nesting.
/// </summary>
internal interface IConcurrentProductAnyLevelInstancesCollector
{
    InstancesCollection Collect(IRepositoryReadAccess readAccess, IReadOnlyProduct product);
}
