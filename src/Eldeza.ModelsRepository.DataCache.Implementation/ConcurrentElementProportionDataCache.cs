/*
 * Cache of element proportion values. All its behaviour comes from ConcurrentDataCache, which
 * receives the event publisher before this constructor's null check runs.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
	[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
	internal sealed class ConcurrentElementProportionDataCache : ConcurrentDataCache<ElementProportion>
	{
		public ConcurrentElementProportionDataCache(IConcurrentEventPublisher eventPublisher)
			: base(eventPublisher)
		{
			Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
		}
	}
}
