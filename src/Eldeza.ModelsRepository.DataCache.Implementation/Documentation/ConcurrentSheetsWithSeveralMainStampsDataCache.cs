/*
 * Specializes the generic concurrent data cache for SheetsWithSeveralMainStampsData, adding no
 * members. Its only work is a null check on the event publisher, and the container attribute ties
 * instances to IProjectLifetimeTag scopes.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ModelsRepository.DataCache.Implementation.Documentation
{
    using Eldeza.EventBroker;
    using Eldeza.ModelsRepository.DataCache.Documentation;

    using Prisarix.Common.Guard;

    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentSheetsWithSeveralMainStampsDataCache : ConcurrentDataCache<SheetsWithSeveralMainStampsData>
    {
        /// <summary>
        /// The guard follows the base call, so a null publisher is handed to the base constructor
        /// before this check throws.
        /// </summary>
        public ConcurrentSheetsWithSeveralMainStampsDataCache( IConcurrentEventPublisher eventPublisher ) : base( eventPublisher )
        {
            Guard.ThrowIf.Argument.IsNull( eventPublisher, nameof(eventPublisher) );
        }
    }
}
