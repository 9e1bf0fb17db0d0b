using Eldeza.IfcStructureBuilding;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Import.CommandHandlers.IfcModelAggregatingProductUpdate;

/// <summary>
/// Creates or updates the products an IFC model's aggregating product references, one per imported component.
/// </summary>
internal interface IConcurrentIfcModelContainedProductsUpdater
{
    /// <summary>
    /// Gives the referenced products by their component's global id, each with the component's families and graphics.
    /// </summary>
    Dictionary<IfcGuid, IProduct> UpdateOrCreateProductsByIfcGlobalId(RepositoryWriteAccess writeAccess, IProduct ifcModelAggregatingProduct,
        ConstantList<IfcComponent> importedComponents, IProduct ifcGraphicProduct);
}
