/*
 * Computes an ElementProportion for each linear-volume product instance from its target length and
 * its actual length. ConfigureRouter selects instances of any product that match the linear-volume
 * description and keeps only the instance. CreateData then turns each selected description into
 * the cached value.
 */
using Eldeza.Bim.Descriptions;
using Eldeza.DataCacheControllers.ProductInstanceDataCacheControllers;
using Eldeza.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.Functional;

namespace Eldeza.Bim.CacheControllers;

[ProductInstanceDataCacheController]
internal class
    ConcurrentElementProportionCacheController : IConcurrentProductInstanceCacheController<
        ILinearVolumeInstanceDescription,
        ElementProportion>
{
    public ElementProportion CreateData(ILinearVolumeInstanceDescription data)
    {
        Guard.ThrowIf.Argument.IsNull(data);
        // Target length is passed first and actual length second; swapping them would invert the
        // proportion's inputs.
        return ElementProportion.Create(data.LinearVolume.TargetLength, data.LinearVolume.Length);
    }

    public IInstanceDescriptionRouter<ILinearVolumeInstanceDescription> ConfigureRouter(
        IRepositoryDescriptionRouterWithNoneData
            router)
    {
        Guard.ThrowIf.Argument.IsNull(router);

        // SelectLightweight drops the product part of the (product, instance) tuple. This leaves
        // the instance type that the controller's generic input expects.
        return router.ForProducts<IAnyProductDescription>()
                     .ForInstances<ILinearVolumeInstanceDescription>()
                     .SelectLightweight(tuple => tuple.Item2);
    }
}
