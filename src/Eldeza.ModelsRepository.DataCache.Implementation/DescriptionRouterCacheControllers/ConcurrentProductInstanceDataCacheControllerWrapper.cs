/*
 * Specialises the generic concurrent cache controller wrapper for product instance data keyed by
 * ProductInstanceId. It converts ids for the base class and wraps the instance router that its
 * product instance cache controller configures on the given router.
 */
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.ProductInstanceDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.Implementation.DescriptionRouterCacheControllers;

internal sealed class ConcurrentProductInstanceDataCacheControllerWrapper<TRouterData, TCacheData> : 
    ConcurrentDataCacheControllerWrapper<
        TRouterData,
        TCacheData,
        ProductInstanceId> where TCacheData : class
{
    /// <summary>
    /// Kept under its product instance controller interface because ConfigureRouterWrapper calls
    /// its ConfigureRouter.
    /// </summary>
    private readonly IConcurrentProductInstanceCacheController<TRouterData, TCacheData> _cacheController;

    public ConcurrentProductInstanceDataCacheControllerWrapper(
        IConcurrentProductInstanceCacheController<TRouterData, TCacheData> cacheController,
        IConcurrentDataCacheInternal<TCacheData> dataCache,
        IReadOnlyList<IConcurrentDependentCacheCreatedListener<TCacheData>> cacheCreatedListeners) : base(cacheController, dataCache, cacheCreatedListeners)
    {
        Guard.ThrowIf.Argument.IsNull(cacheController);
        Guard.ThrowIf.Argument.IsNull(dataCache);
        _cacheController = cacheController;
    }

    /// <summary>
    /// A product instance id already carries an untyped form, so the conversion is just AsUntyped.
    /// </summary>
    protected override InstanceId GetInstanceId(ProductInstanceId id) => id.AsUntyped();

    /// <summary>
    /// Wraps the InstanceId back into a ProductInstanceId with the constructor.
    /// </summary>
    protected override ProductInstanceId GetTypedId(InstanceId id) => new(id);

    private protected override IDescriptionRouterWrapper<TRouterData, ProductInstanceId> ConfigureRouterWrapper(IRepositoryDescriptionRouterWithNoneData router)
    {
        Guard.ThrowIf.Argument.IsNull(router);
        // The configured instance router is wrapped so that the base class sees it through the
        // common wrapper interface.
        return new InstanceDescriptionRouterWrapper<TRouterData>(_cacheController.ConfigureRouter(router));
    }
}
