/*
 * Specialises the generic concurrent cache controller wrapper for product data keyed by
 * RepositoryObjectId. It converts between RepositoryObjectId and InstanceId for the base class. It
 * also builds a product router wrapper from the router that its product cache controller
 * configures.
 */
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.ProductDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.Implementation.DescriptionRouterCacheControllers;

internal sealed class ConcurrentProductDataCacheControllerWrapper<TRouterData, TCacheData> : 
    ConcurrentDataCacheControllerWrapper<
        TRouterData,
        TCacheData,
        RepositoryObjectId> where TCacheData : class
{
    /// <summary>
    /// Kept under its product controller interface because ConfigureRouterWrapper needs that
    /// interface's ConfigureRouter.
    /// </summary>
    private readonly IConcurrentProductCacheController<TRouterData, TCacheData> _cacheController;

    public ConcurrentProductDataCacheControllerWrapper(
        IConcurrentProductCacheController<TRouterData, TCacheData> cacheController,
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
        // The router configured by the product controller is wrapped so that the base class sees
        // it through the common wrapper interface.
        return new ProductDescriptionRouterWrapper<TRouterData>(_cacheController.ConfigureRouter(router));
    }
}
