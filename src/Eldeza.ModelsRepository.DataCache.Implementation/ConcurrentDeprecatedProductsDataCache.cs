/*
 * Cache of deprecated-products data that only forwards the event publisher to ConcurrentDataCache,
 * so all its behaviour comes from that base. The base receives the publisher before the null check
 * runs.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
	[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
	internal sealed class ConcurrentDeprecatedProductsDataCache : ConcurrentDataCache<DeprecatedProductsData>
	{
		public ConcurrentDeprecatedProductsDataCache(IConcurrentEventPublisher eventPublisher)
			: base(eventPublisher)
		{
			Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
		}
	}
}
