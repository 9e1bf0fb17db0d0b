/*
 * Cache of element graphic symbol data. All its behaviour comes from ConcurrentDataCache, which
 * receives the event publisher before this constructor's null check runs.
 */
using Eldeza.EventBroker;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
	[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
	internal sealed class ConcurrentElementGraphicSymbolDataCache : ConcurrentDataCache<IElementGraphicSymbolData>
	{
		public ConcurrentElementGraphicSymbolDataCache(IConcurrentEventPublisher eventPublisher)
			: base(eventPublisher)
		{
			Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
		}
	}
}
