/*
 * Specializes the generic concurrent data cache for ProjectSheetsWithSeveralMainStampsData, adding
 * no members. Its only work is a null check on the event publisher, and the container attribute
 * ties instances to IProjectLifetimeTag scopes.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ModelsRepository.DataCache.Implementation.Documentation
{
    using Eldeza.EventBroker;
    using Eldeza.ModelsRepository.DataCache.Documentation;

    using Prisarix.Common.Guard;

    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentProjectSheetsWithSeveralMainStampsDataCache : ConcurrentDataCache<ProjectSheetsWithSeveralMainStampsData>
    {
        /// <summary>
        /// The check runs after base(eventPublisher) has already received the value, so a null
        /// publisher reaches the base constructor first.
        /// </summary>
        public ConcurrentProjectSheetsWithSeveralMainStampsDataCache( IConcurrentEventPublisher eventPublisher ) : base( eventPublisher )
        {
            Guard.ThrowIf.Argument.IsNull( eventPublisher, nameof(eventPublisher) );
        }
    }
}
