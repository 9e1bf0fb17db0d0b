/*
 * Answers construction-mapping queries for the current project from a concurrent data cache keyed
 * by the server repository's id. Product lookups go through the project lookup, so any cache miss
 * makes every query return false.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Constructions;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Constructions.ClientLogic;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ProductConstructionMappingsProvider : IProductConstructionMappingsProvider
{
    private readonly IConcurrentDataCache<ProjectConstructionMappingsData> _projectMappingsCache;
    private readonly IConcurrentServerRepository _serverRepository;

    public ProductConstructionMappingsProvider(
        IConcurrentDataCache<ProjectConstructionMappingsData> projectMappingsCache,
        IConcurrentServerRepository serverRepository)
    {
        Guard.ThrowIf.Argument.IsNull(projectMappingsCache);
        Guard.ThrowIf.Argument.IsNull(serverRepository);

        _projectMappingsCache = projectMappingsCache;
        _serverRepository = serverRepository;
    }

    public bool HasRootConstruction(ProductId productId)
    {
        // An empty product id throws; a cache miss or unknown product gives false, and known
        // product mappings give true only with at least one root construction.
        Guard.ThrowIf.Argument.IsStructNotInitialized(!productId.IsEmpty());

        return TryFindProductMappings(productId, out var productMappings) && productMappings.RootConstructionsCount > 0;
    }

    public bool TryFindProductMappings(
        ProductId productId,
        [NotNullWhen(true)] out ProductConstructionMappingsData? productMappings)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(!productId.IsEmpty());

        if (TryFindProjectMappings(out var projectMappings))
        {
            return projectMappings.TryGetProductMappings(productId, out productMappings);
        }

        productMappings = null;
        return false;
    }

    public bool TryFindProjectMappings(
        [NotNullWhen(true)] out ProjectConstructionMappingsData? projectMappings)
    {
        // The repository id is the cache key; a miss yields false with a null result.
        if (_projectMappingsCache.TryGetCachedData(_serverRepository.RepositoryId, out var cachedMappings))
        {
            projectMappings = cachedMappings;
            return true;
        }

        projectMappings = null;
        return false;
    }
}
