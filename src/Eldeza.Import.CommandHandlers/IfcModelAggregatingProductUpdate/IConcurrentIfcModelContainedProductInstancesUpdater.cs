/*
 * Declares updating or creating the product instances of imported IFC components under an
 * aggregating product, given the contained products already keyed by global id. The result is
 * keyed by IFC global id, the same key that ImportedObjectConstructionContainments.Collect uses to
 * look instances up.
 */
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;

using Eldeza.IfcMapping;
using Eldeza.IfcStructureBuilding;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Import.CommandHandlers.IfcModelAggregatingProductUpdate
{
    internal interface IConcurrentIfcModelContainedProductInstancesUpdater
    {
        Dictionary<IfcGuid, IProductInstance> UpdateOrCreateProductInstancesByIfcGlobalId(
            IProduct ifcModelAggregatingProduct,
            ConstantList<IfcComponentInstance> importedComponentInstances,
            ReadOnlyDictionary<IfcGuid, IProduct> ifcModelContainedProductsByGlobalId);
    }
}
