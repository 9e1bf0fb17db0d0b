/*
 * Specialises the generic concurrent cache controller wrapper for view data keyed by
 * RepositoryObjectId. It converts between RepositoryObjectId and InstanceId for the base class and
 * wraps the view router that its view cache controller configures.
 */
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.ViewDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.Implementation.DescriptionRouterCacheControllers;

internal sealed class ConcurrentViewDataCacheControllerWrapper<TRouterData, TCacheData> : 
    ConcurrentDataCacheControllerWrapper<
        TRouterData,
        TCacheData,
        RepositoryObjectId> where TCacheData : class
{
    /// <summary>
    /// Kept under its view controller interface because ConfigureRouterWrapper calls its
    /// ConfigureRouter.
    /// </summary>
    private readonly IConcurrentViewCacheController<TRouterData, TCacheData> _cacheController;

    public ConcurrentViewDataCacheControllerWrapper(
        IConcurrentViewCacheController<TRouterData, TCacheData> cacheController,
        IConcurrentDataCacheInternal<TCacheData> dataCache,
        IReadOnlyList<IConcurrentDependentCacheCreatedListener<TCacheData>> cacheCreatedListeners) : base(cacheController, dataCache, cacheCreatedListeners)
    {
        Guard.ThrowIf.Argument.IsNull(cacheController);
        Guard.ThrowIf.Argument.IsNull(dataCache);
        _cacheController = cacheController;
    }

    protected override InstanceId GetInstanceId(RepositoryObjectId id)
    {
        // A null id throws before any InstanceId is built.
        Guard.ThrowIf.Argument.IsNull(id);
        return new InstanceId(id);
    }

    /// <summary>
    /// Reads the DataObjectId stored in the InstanceId to get the typed id back.
    /// </summary>
    protected override RepositoryObjectId GetTypedId(InstanceId id) => id.DataObjectId;

    private protected override IDescriptionRouterWrapper<TRouterData, RepositoryObjectId> ConfigureRouterWrapper(IRepositoryDescriptionRouterWithNoneData router)
    {
        Guard.ThrowIf.Argument.IsNull(router);
        return new ViewDescriptionRouterWrapper<TRouterData>(_cacheController.ConfigureRouter(router));
    }
}
