/*
 * Stores working drawings register data in a concurrent cache, created once per project lifetime
 * scope. The non-null event publisher it receives is handed to the base cache class.
 */
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.EventBroker;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ModelsRepository.DataCache.Implementation.Documentation;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentWorkingDrawingsRegisterDataCache : ConcurrentDataCache<IWorkingDrawingsRegisterData>
{
    public ConcurrentWorkingDrawingsRegisterDataCache(IConcurrentEventPublisher eventPublisher) : base(eventPublisher)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
    }
}
