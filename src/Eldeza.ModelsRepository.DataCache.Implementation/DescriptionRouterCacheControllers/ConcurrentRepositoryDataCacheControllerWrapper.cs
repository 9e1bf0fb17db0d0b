/*
 * Specialises the generic concurrent cache controller wrapper for repository-level data keyed
 * directly by InstanceId, so ids pass through unconverted. The server repository it receives goes
 * on to the router wrapper, which reports every router callback under that repository's id.
 */
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.RepositoryDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.Implementation.DescriptionRouterCacheControllers;

internal sealed class ConcurrentRepositoryDataCacheControllerWrapper<TRouterData, TCacheData> : 
    ConcurrentDataCacheControllerWrapper<
        TRouterData,
        TCacheData,
        InstanceId> where TCacheData : class
{
    private readonly IConcurrentRepositoryCacheController<TRouterData, TCacheData> _cacheController;
    /// <summary>
    /// Handed to each RepositoryRouterWrapper, which takes the id it reports from this repository's
    /// RepositoryId.
    /// </summary>
    private readonly IConcurrentServerRepository _serverRepository;

    public ConcurrentRepositoryDataCacheControllerWrapper(
        IConcurrentRepositoryCacheController<TRouterData, TCacheData> cacheController,
        IConcurrentDataCacheInternal<TCacheData> dataCache,
        IConcurrentServerRepository serverRepository,
        IReadOnlyList<IConcurrentDependentCacheCreatedListener<TCacheData>> cacheCreatedListeners) : base(cacheController, dataCache, cacheCreatedListeners)
    {
        Guard.ThrowIf.Argument.IsNull(cacheController);
        Guard.ThrowIf.Argument.IsNull(dataCache);
        Guard.ThrowIf.Argument.IsNull(serverRepository);
        _cacheController = cacheController;
        _serverRepository = serverRepository;
    }

    /// <summary>
    /// Both conversions return their argument as is, because the typed id is already an InstanceId.
    /// </summary>
    protected override InstanceId GetInstanceId(InstanceId id) => id;
    protected override InstanceId GetTypedId(InstanceId id) => id;

    private protected override IDescriptionRouterWrapper<TRouterData, InstanceId> ConfigureRouterWrapper(IRepositoryDescriptionRouterWithNoneData router)
    {
        Guard.ThrowIf.Argument.IsNull(router);
        // Unlike the other wrappers, this one needs the server repository as well as the
        // configured router.
        return new RepositoryRouterWrapper<TRouterData>(_cacheController.ConfigureRouter(router), _serverRepository);
    }
}
