/*
 * Registers each type marked with ProductInstanceDataCacheControllerAttribute. For every
 * IConcurrentProductInstanceCacheController it implements, it also registers a
 * ConcurrentProductInstanceDataCacheControllerWrapper closed over that interface's generic
 * arguments.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.DataCacheControllers.ProductInstanceDataCacheControllers;

namespace Eldeza.ModelsRepository.DataCache.Implementation.DescriptionRouterCacheControllers;

[CustomRegistrator]
internal sealed class ProductInstanceDataCacheControllerRegistrator : DataCacheControllerRegistratorBase<ProductInstanceDataCacheControllerAttribute>
{
    protected override Type DataCacheControllerInterface => typeof(IConcurrentProductInstanceCacheController<,>);
    protected override Type DataCacheControllerType => typeof(ConcurrentProductInstanceDataCacheControllerWrapper<,>);
}
