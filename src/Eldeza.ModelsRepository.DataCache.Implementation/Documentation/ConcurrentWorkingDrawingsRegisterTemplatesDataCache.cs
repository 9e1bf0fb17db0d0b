/*
 * Holds working drawings register template entries in a concurrent cache, one instance per project
 * lifetime scope. The event publisher must not be null and is forwarded to the base cache class.
 */
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.EventBroker;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ModelsRepository.DataCache.Implementation.Documentation;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentWorkingDrawingsRegisterTemplatesDataCache : ConcurrentDataCache<WorkingDrawingsRegisterTemplateEntries>
{
    public ConcurrentWorkingDrawingsRegisterTemplatesDataCache(IConcurrentEventPublisher eventPublisher) : base(eventPublisher)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
    }
}
