/*
 * Specializes the generic concurrent data cache for IStampData<IContinuationStamp>, adding no
 * members. Its only work is a null check on the event publisher, and the container attribute binds
 * instances to IProjectLifetimeTag scopes.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ModelsRepository.DataCache.Implementation.Documentation
{
    using Eldeza.EventBroker;
    using Eldeza.ModelsRepository.BasicData.Documentation;
    using Eldeza.ModelsRepository.DataCache.Documentation;

    using Prisarix.Common.Guard;

    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentContinuationStampDataCache : ConcurrentDataCache<IStampData<IContinuationStamp>>
    {
        /// <summary>
        /// The check runs after base(eventPublisher) has already received the value, so a null
        /// publisher reaches the base constructor before this guard throws.
        /// </summary>
        public ConcurrentContinuationStampDataCache( IConcurrentEventPublisher eventPublisher ) : base( eventPublisher )
        {
            Guard.ThrowIf.Argument.IsNull( eventPublisher, nameof(eventPublisher) );
        }
    }
}
