using Eldeza.Constructions.Commands;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using static Guard.ThrowIf;

namespace Eldeza.Constructions.CommandHandlers
{
    /// <summary>
    /// Reads a construction a mapping command is given.
    /// </summary>
    internal static class CurrentConstructions
    {
        /// <summary>
        /// Reads a construction of a product by its identifier.
        /// </summary>
        /// <param name="access">A repository read access.</param>
        /// <param name="hostProduct">A product to look the construction for in the construction tree.</param>
        /// <param name="constructionId">A persistent identifier of a construction.</param>
        /// <returns>A value indicating that the construction is in the tree, is deleted, or is unknown.</returns>
        internal static CurrentConstruction Read(IRepositoryReadAccess access, IReadOnlyProduct hostProduct, ProductInstanceId constructionId)
        {
            // Both the repository access and the host product are required.
            Argument.IsNull(access, nameof(access));
            Argument.IsNull(hostProduct, nameof(hostProduct));

            // A construction still in the host tree is reported as existing with its current name.
            if (ConstructionNavigation.TryFindConstruction(hostProduct, constructionId, out var construction))
            {
                return CurrentConstruction.Existing(constructionId, construction.GetProductInstanceName());
            }

            // Not in the tree but still readable from the repository: it was removed from the
            // tree, and its name is kept for display.
            if (access.TryGetProductInstance(constructionId, out var deletedConstruction))
            {
                return CurrentConstruction.Removed(constructionId, deletedConstruction.GetProductInstanceName());
            }

            // Neither in the tree nor in the repository, so only the identifier is left to report.
            return CurrentConstruction.RemovedWithoutName(constructionId);
        }
    }
}
