/*
 * Builds color data for ventilation product instances that have a color, and tells the description
 * router which instances feed it. ConfigureRouter limits the router to
 * IVentilationProductInstanceWithColor instances under any product and selects the second element
 * of each routed pair. CreateData then turns each instance into ColorByVelocityData.
 */
using Eldeza.Bim.Descriptions;
using Eldeza.DataCacheControllers.ProductInstanceDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.Ventilation.Descriptions;

namespace Eldeza.Ventilation.CacheControllers;

[ProductInstanceDataCacheController]
sealed class ConcurrentColorByVelocityCacheController :
    IConcurrentProductInstanceCacheController<IVentilationProductInstanceWithColor, IColorByVelocityData>
{
    #region IConcurrentProductInstanceCacheController<IVentilationProductInstanceWithColor,IColorByVelocityData> Members

    public IColorByVelocityData CreateData(IVentilationProductInstanceWithColor data)
    {
        Guard.ThrowIf.Argument.IsNull(data, nameof(data));

        // An instance without a color gets the shared Empty value instead of a new object.
        return data.Color is not null
                   ? new ColorByVelocityData(data.Color.Color)
                   : ColorByVelocityData.Empty;
    }

    public IInstanceDescriptionRouter<IVentilationProductInstanceWithColor> ConfigureRouter(
        IRepositoryDescriptionRouterWithNoneData router)
    {
        Guard.ThrowIf.Argument.IsNull(router, nameof(router));

        return router.ForProducts<IAnyProductDescription>()
                     .ForInstances<IVentilationProductInstanceWithColor>()
                     .SelectLightweight(static data => data.Item2);
    }

    #endregion
}
