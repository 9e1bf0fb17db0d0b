using Eldeza.Functional;
using Eldeza.Import.Commands;
using Eldeza.Import.Commands.IfcModelConstructions;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Import.CommandHandlers.IfcModelAggregatingProductUpdate;

/// <summary>
/// Builds an imported IFC model's structure and applies it to the repository as the model's aggregating products.
/// </summary>
internal interface IConcurrentIfcModelStructureToRepositoryApplier
{
    /// <summary>
    /// Creates or updates the aggregating products of the model's IFC project; on false, nothing is to be kept and the
    /// messages say why. Messages may come with true too.
    /// </summary>
    bool UpdateOrCreateAggregatingProducts(ImportIfcModelInfo importIfcModelInfo, RepositoryWriteAccess writeAccess,
        Optional<IfcModelConstructionRootSource> ifcModelConstructionRootSource, out IReadOnlyList<string> errorMessages,
        out ConstantList<IProduct> ifcAggregatingProducts);
}
