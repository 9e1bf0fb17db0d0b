/*
 * Specializes the generic concurrent cache for ILevelsData, marked for one instance per lifetime
 * scope tagged IProjectLifetimeTag. The base constructor receives the publisher before the null
 * guard here runs.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.EventBroker;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentLevelsDataCache : ConcurrentDataCache<ILevelsData>
    {
        public ConcurrentLevelsDataCache(IConcurrentEventPublisher eventPublisher)
            : base(eventPublisher)
        {
            Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
        }
    }
}
