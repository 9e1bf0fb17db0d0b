/*
 * Cache of family description data for property pages. All its behaviour comes from
 * ConcurrentDataCache, which receives the event publisher before the null check runs.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache.PropertyPage;

using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
	[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
	internal sealed class ConcurrentFamilyDescriptionDataCache : ConcurrentDataCache<IFamilyDescriptionData>
	{
		public ConcurrentFamilyDescriptionDataCache(IConcurrentEventPublisher eventPublisher)
			: base(eventPublisher)
		{
			Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
		}
	}
}
