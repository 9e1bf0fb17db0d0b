/*
 * Registers each type marked with ViewDataCacheControllerAttribute. For every
 * IConcurrentViewCacheController it implements, it also registers a
 * ConcurrentViewDataCacheControllerWrapper closed over that interface's generic arguments.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.DataCacheControllers.ViewDataCacheControllers;

namespace Eldeza.ModelsRepository.DataCache.Implementation.DescriptionRouterCacheControllers;

[CustomRegistrator]
internal sealed class ViewDataCacheControllerRegistrator : DataCacheControllerRegistratorBase<ViewDataCacheControllerAttribute>
{
    protected override Type DataCacheControllerInterface => typeof(IConcurrentViewCacheController<,>);
    protected override Type DataCacheControllerType => typeof(ConcurrentViewDataCacheControllerWrapper<,>);
}
