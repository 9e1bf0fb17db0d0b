using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using static Guard.ThrowIf;

namespace Eldeza.Constructions.CommandHandlers
{
    /// <summary>
    /// The original identifiers of the root constructions of the construction trees copied to a product.
    /// </summary>
    internal sealed class CopiedRoots
    {
        /// <summary>
        /// Stores data object identifiers of the sources, not the product instance identifiers
        /// themselves.
        /// </summary>
        private readonly ConstantSet<RepositoryObjectId> _rootIds;

        private CopiedRoots(ConstantSet<RepositoryObjectId> rootIds)
        {
            _rootIds = rootIds;
        }

        /// <summary>
        /// Gets the original identifiers of the root constructions of the construction trees copied to a product.
        /// </summary>
        /// <param name="rootConstructionSources">The root constructions the construction trees are copied from.</param>
        internal static CopiedRoots Of(ReadOnlyList<IReadOnlyProductInstance> rootConstructionSources)
        {
            // The list must be initialized; an empty list gives an empty set, same content as
            // None.
            Argument.IsStructNotInitialized(rootConstructionSources.IsValid, nameof(rootConstructionSources));

            var rootIds = ConstantSet.CreateBuilder<RepositoryObjectId>(rootConstructionSources.Count);

            foreach (var source in rootConstructionSources)
            {
                // Duplicate sources with the same data object identifier collapse into one entry
                // of the set.
                rootIds.Add(source.Id.DataObjectId);
            }

            return new CopiedRoots(rootIds.MoveToConstant());
        }

        /// <summary>
        /// Gets an instance without copied root constructions.
        /// </summary>
        internal static CopiedRoots None { get; } = new(ConstantSet<RepositoryObjectId>.Empty);

        /// <summary>
        /// Gets whether no root construction is copied.
        /// </summary>
        internal bool IsEmpty => _rootIds.Count == 0;

        /// <summary>
        /// Gets whether the construction is one of the copied roots, by its data object identifier as the roots are kept.
        /// </summary>
        internal bool Contains(ProductInstanceId constructionId) => _rootIds.Contains(constructionId.DataObjectId);
    }
}
