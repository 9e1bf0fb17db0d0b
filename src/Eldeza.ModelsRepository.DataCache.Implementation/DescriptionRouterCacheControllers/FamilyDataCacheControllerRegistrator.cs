/*
 * Registers each type marked with FamilyDataCacheControllerAttribute. For every
 * IConcurrentFamilyDataCacheController it implements, it also registers a
 * ConcurrentFamilyDataCacheControllerWrapper closed over that interface's generic arguments.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.DataCacheControllers.FamilyInstanceDataCacheControllers;

namespace Eldeza.ModelsRepository.DataCache.Implementation.DescriptionRouterCacheControllers;

[CustomRegistrator]
internal sealed class FamilyDataCacheControllerRegistrator : DataCacheControllerRegistratorBase<FamilyDataCacheControllerAttribute>
{
    protected override Type DataCacheControllerInterface => typeof(IConcurrentFamilyDataCacheController<,>);
    protected override Type DataCacheControllerType => typeof(ConcurrentFamilyDataCacheControllerWrapper<,>);
}
