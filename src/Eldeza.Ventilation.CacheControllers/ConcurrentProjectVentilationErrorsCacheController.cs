/*
 * Gathers ventilation errors for a whole project by referring to per-product bad-root and
 * system-break cache entries instead of computing them here. ConfigureRouter selects the id of
 * each product of any kind and passes the id collection on. CreateData requests the entry for each
 * id from both cache accesses and wraps the two entry lists in ProjectVentilationErrorsData.
 */
using Eldeza.Bim;
using Eldeza.Bim.Descriptions;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.RepositoryDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.VentilationErrors;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Ventilation.CacheControllers;

[RepositoryDataCacheController]
sealed class ConcurrentProjectVentilationErrorsCacheController :
    IConcurrentRepositoryCacheController<IReadOnlyCollection<RepositoryObjectId>, IProjectVentilationErrorsData>
{
    /// <summary>
    /// These caches hold the data types produced by the bad-roots and system-breaks controllers.
    /// Entries are taken from them rather than rebuilt here.
    /// </summary>
    private readonly IConcurrentCacheAccess<IProductVentilationConnectionBadRootData>
        _productBadRootsDataCacheAccess;

    private readonly IConcurrentCacheAccess<IProductVentilationSystemBreaksData>
        _productSystemBreaksDataCacheAccess;

    public ConcurrentProjectVentilationErrorsCacheController(
        IConcurrentCacheAccess<IProductVentilationConnectionBadRootData> productBadRootsDataCacheAccess,
        IConcurrentCacheAccess<IProductVentilationSystemBreaksData> productSystemBreaksDataCacheAccess)
    {
        Guard.ThrowIf.Argument.IsNull(productSystemBreaksDataCacheAccess, nameof(productSystemBreaksDataCacheAccess));
        Guard.ThrowIf.Argument.IsNull(productBadRootsDataCacheAccess, nameof(productBadRootsDataCacheAccess));

        _productBadRootsDataCacheAccess = productBadRootsDataCacheAccess;
        _productSystemBreaksDataCacheAccess = productSystemBreaksDataCacheAccess;
    }

    #region IConcurrentRepositoryCacheController<...> Members

    public IProjectVentilationErrorsData CreateData(IReadOnlyCollection<RepositoryObjectId> data)
    {
        Guard.ThrowIf.Argument.IsNull(data, nameof(data));

        // Each repository id is wrapped as an InstanceId to key the per-product cache. ToList runs
        // the lookups now rather than lazily later.
        var badRootsDataCacheEntries =
            data.Select(id =>
                            _productBadRootsDataCacheAccess.GetOrAddDataCacheEntry(new InstanceId(id)))
                .ToList();

        var systemBreaksEntries =
            data.Select(id =>
                            _productSystemBreaksDataCacheAccess.GetOrAddDataCacheEntry(new InstanceId(id)))
                .ToList();

        // Both lists follow the order of data, so index i in each belongs to the same id. For ids
        // A then B, each list holds A's entry, then B's.
        return new ProjectVentilationErrorsData(badRootsDataCacheEntries, systemBreaksEntries);
    }

    public IRepositoryDescriptionRouter<IReadOnlyCollection<RepositoryObjectId>> ConfigureRouter(
        IRepositoryDescriptionRouterWithNoneData router)
    {
        Guard.ThrowIf.Argument.IsNull(router, nameof(router));

        return router.With<RepositoryObjectId>(
                         static selector =>
                             selector.SelectProducts<IAnyProductDescription>()
                                     .SelectLightweight(RouterSelectors.SelectAnyProductId))
                     .SelectLightweight(RouterSelectors.SelectAdditionalData);
    }

    #endregion
}
