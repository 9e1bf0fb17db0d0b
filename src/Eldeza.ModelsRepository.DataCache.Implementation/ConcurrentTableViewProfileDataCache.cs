/*
 * Caches TableViewProfile entries through the inherited ConcurrentDataCache with no added members.
 * The event publisher goes straight to the base constructor.
 */
using static Guard.ThrowIf;
using Eldeza.EventBroker;
using Eldeza.TableView;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentTableViewProfileDataCache : ConcurrentDataCache<TableViewProfile>
    {
        public ConcurrentTableViewProfileDataCache(IConcurrentEventPublisher eventPublisher) : base(eventPublisher)
        {
            // This check executes after base(eventPublisher) has already run.
            Argument.IsNull(eventPublisher, nameof(eventPublisher));
        }
    }
}
