/*
 * Reacts to repository description routing for product instances: Subscribe registers a handler
 * for each routed pair of a product and one of its instances. The handler asks the shared
 * IProductOfProductInstance cache for the entry keyed by the instance's untyped Id. The handler
 * discards the returned entry, so its only effect is the GetOrAddDataCacheEntry call itself.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DataCacheControllers;
using Eldeza.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.Bim.Descriptions;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductInstanceExplorer;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Prisarix.Collections.Enumerators;
using Prisarix.Guard;

namespace Eldeza.Bim.CacheControllers;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentProductOfProductInstanceCacheControllerSynchronizer
    : IConcurrentRepositoryDescriptionRouterSubscriber
{
    private readonly IConcurrentCacheAccess<IProductOfProductInstance> _cacheAccess;

    public ConcurrentProductOfProductInstanceCacheControllerSynchronizer(
        IConcurrentCacheAccess<IProductOfProductInstance> cacheAccess)
    {
        Guard.ThrowIf.Argument.IsNull(cacheAccess);

        this._cacheAccess = cacheAccess;
    }

    public void Subscribe(IRepositoryDescriptionRouterWithNoneData router)
    {
        Guard.ThrowIf.Argument.IsNull(router);
        
        router
            .ForProducts<IAnyProductDescription>()
            .ForInstances<IAnyProductInstanceDescription>()
            .Do(data =>
            {
                // The cast assumes Item2 implements IProductInstanceDescription; any other
                // instance description routed here throws InvalidCastException inside the handler.
                this._cacheAccess
                    .GetOrAddDataCacheEntry(((IProductInstanceDescription)data.Item2).Id.AsUntyped());
            });
    }
}
