/*
 * Turns a linear-volume instance description into an ElementProportion built from its target
 * length and its current length. ConfigureRouter narrows the router to linear-volume instances of
 * any product and passes on only the instance description, which is the input CreateData accepts.
 */
using Eldeza.Bim.Descriptions;
using Eldeza.DataCacheControllers.ProductInstanceDataCacheControllers;
using Eldeza.ModelsRepository.DataCache;

namespace Eldeza.Bim.CacheControllers;

[ProductInstanceDataCacheController]
internal class ConcurrentElementProportionCacheController : IConcurrentProductInstanceCacheController<ILinearVolumeInstanceDescription, ElementProportion>
{
    public ElementProportion CreateData(ILinearVolumeInstanceDescription data)
    {
        Guard.ThrowIf.Argument.IsNull(data);
        // Target length is the first argument and current length the second, taken from the same
        // LinearVolume object.
        return ElementProportion.Create(data.LinearVolume.TargetLength, data.LinearVolume.Length);
    }

    public Eldeza.DescriptionRouters.DescriptionRouters.IInstanceDescriptionRouter<ILinearVolumeInstanceDescription> ConfigureRouter(
        Eldeza.DescriptionRouters.DescriptionRouters.IRepositoryDescriptionRouterWithNoneData router)
    {
        Guard.ThrowIf.Argument.IsNull(router);
        
        // Item2 is the instance half of the (product, instance) pair, and the product half is
        // dropped.
        return router
            .ForProducts<IAnyProductDescription>().ForInstances<ILinearVolumeInstanceDescription>()
            .SelectLightweight(tuple => tuple.Item2);
    }
}
