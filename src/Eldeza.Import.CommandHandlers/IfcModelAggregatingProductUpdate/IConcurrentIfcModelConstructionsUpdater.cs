/*
 * Declares updating a given aggregating product's construction root and the bindings of its
 * imported objects. It works from the object containments and an optional root choice, with an
 * errors collector for reporting problems; the bool result reports success.
 */
using Prisarix.Collections.WriteProtected.ReadOnly.List;

using Eldeza.Functional;
using Eldeza.Import.CommandHandlers.IfcConstructions;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;
using Eldeza.Utils;

namespace Eldeza.Import.CommandHandlers.IfcModelAggregatingProductUpdate
{
    internal interface IConcurrentIfcModelConstructionsUpdater
    {
        bool TryUpdateConstructionRootAndBindings(RepositoryWriteAccess writeAccess, IProduct aggregatingProduct,
            ReadOnlyList<ImportedObjectConstructionContainment> importedObjectContainments,
            Optional<ImportedConstructionRootChoice> rootChoice, IErrorsCollector errorsCollector);
    }
}
