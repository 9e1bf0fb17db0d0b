/*
 * Declares an analysis of the constructions in an IFC spatial tree. It takes an optional
 * destination product and an optional previously imported model, both read through repository read
 * access.
 */
using Eldeza.IfcStructureBuilding;
using Eldeza.ModelsRepository.Connection;
using Eldeza.Functional;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Import.CommandHandlers.IfcConstructions
{
    internal interface IConcurrentIfcModelConstructionsAnalyzer
    {
        ImportedConstructionAnalysis Analyze(
            IfcSpatialTree ifcSpatialTree,
            Optional<IReadOnlyProduct> destination,
            Optional<IReadOnlyProduct> previouslyImportedModel,
            IRepositoryReadAccess access);
    }
}
