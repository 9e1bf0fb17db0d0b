/*
 * Registers each type marked with ProductDataCacheControllerAttribute. For every
 * IConcurrentProductCacheController it implements, it also registers a
 * ConcurrentProductDataCacheControllerWrapper closed over that interface's generic arguments.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.DataCacheControllers.ProductDataCacheControllers;

namespace Eldeza.ModelsRepository.DataCache.Implementation.DescriptionRouterCacheControllers;

[CustomRegistrator]
internal sealed class ProductDataCacheControllerRegistrator : DataCacheControllerRegistratorBase<ProductDataCacheControllerAttribute>
{
    protected override Type DataCacheControllerInterface => typeof(IConcurrentProductCacheController<,>);
    protected override Type DataCacheControllerType => typeof(ConcurrentProductDataCacheControllerWrapper<,>);
}
