/*
 * Produces, for each product instance, an object that carries both its predefined and its custom
 * families. ConfigureRouter limits the router to instances whose description exposes those
 * families and keeps the instance half of each (product, instance) pair. CreateData passes the
 * instance id and read-only lists of both family collections to the injected creator, which builds
 * the result.
 */
using Eldeza.Bim.Descriptions;
using Eldeza.DataCacheControllers.ProductInstanceDataCacheControllers;
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;
using Eldeza.ModelsRepository.DataCache;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.Bim.CacheControllers;

[ProductInstanceDataCacheController]
internal sealed class ConcurrentInstanceFamiliesCacheController : IConcurrentProductInstanceCacheController<IInstanceDescriptionWithEveryFamily, IInstanceWithEveryFamily>
{
    /// <summary>
    /// The only state here; CreateData delegates all construction to it.
    /// </summary>
    private readonly IConcurrentObjectsWithEveryFamilyCreator _creator;

    public ConcurrentInstanceFamiliesCacheController(IConcurrentObjectsWithEveryFamilyCreator creator)
    {
        Guard.ThrowIf.Argument.IsNull(creator);
        _creator = creator;
    }

    public Eldeza.DescriptionRouters.DescriptionRouters.IInstanceDescriptionRouter<IInstanceDescriptionWithEveryFamily> ConfigureRouter(
        Eldeza.DescriptionRouters.DescriptionRouters.IRepositoryDescriptionRouterWithNoneData router)
    {
        Guard.ThrowIf.Argument.IsNull(router);
        
        return router
            .ForProducts<IAnyProductDescription>().ForInstances<IInstanceDescriptionWithEveryFamily>()
            .SelectLightweight(data => data.Item2);
    }
    
    public IInstanceWithEveryFamily CreateData(IInstanceDescriptionWithEveryFamily data)
    {
        Guard.ThrowIf.Argument.IsNull(data);

        // Both family collections are passed through ToReadOnly, so the creator does not get
        // writable references from this call.
        return _creator.CreateInstanceWithEveryFamily(
            data.Id, data.PredefinedFamilies.ToReadOnly(), data.CustomFamilies.ToReadOnly()
        );
    }
}
