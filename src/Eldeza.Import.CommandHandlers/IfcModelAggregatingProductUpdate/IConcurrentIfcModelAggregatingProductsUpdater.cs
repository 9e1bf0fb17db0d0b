using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Logging;

using Eldeza.IfcStructureBuilding;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.Utils;

namespace Eldeza.Import.CommandHandlers.IfcModelAggregatingProductUpdate
{
    /// <summary>
    /// Creates or updates the aggregating products of each imported IFC project. On false, the problems are in errorsCollector.
    /// </summary>
    internal interface IConcurrentIfcModelAggregatingProductsUpdater
    {
        bool TryUpdateOrCreateAggregatingProductsByIfcProjectId(
            RepositoryWriteAccess writeAccess,
            string ifcModelName,
            ImportedIfcProjectId importedIfcProjectId,
            IfcModelStructure ifcModelStructure,
            IErrorsCollector errorsCollector,
            out ConstantList<IProduct> aggregatingProducts);
    }
}
