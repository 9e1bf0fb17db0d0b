/*
 * Concrete ConcurrentDataCache for BlanketObjectsOfInstanceData, created once per matching project
 * lifetime scope and otherwise using the base class behavior unchanged.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentBlanketObjectsOfInstanceDataCache : ConcurrentDataCache<BlanketObjectsOfInstanceData>
    {
        public ConcurrentBlanketObjectsOfInstanceDataCache(
            IConcurrentEventPublisher eventPublisher)
            : base(eventPublisher)
        {
            // Rejects a null publisher.
            Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
        }
    }
}
