/*
 * Registers each type marked with RepositoryDataCacheControllerAttribute. For every
 * IConcurrentRepositoryCacheController it implements, it also registers a
 * ConcurrentRepositoryDataCacheControllerWrapper closed over that interface's generic arguments.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.DataCacheControllers.RepositoryDataCacheControllers;

namespace Eldeza.ModelsRepository.DataCache.Implementation.DescriptionRouterCacheControllers;

[CustomRegistrator]
internal sealed class RepositoryDataCacheControllerRegistrator : DataCacheControllerRegistratorBase<RepositoryDataCacheControllerAttribute>
{
    protected override Type DataCacheControllerInterface => typeof(IConcurrentRepositoryCacheController<,>);
    protected override Type DataCacheControllerType => typeof(ConcurrentRepositoryDataCacheControllerWrapper<,>);
}
