/*
 * Cache of family facade data. All its behaviour comes from ConcurrentDataCache, which receives
 * the event publisher before this constructor's null check runs.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
	[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
	internal sealed class ConcurrentFamilyFacadeDataCache : ConcurrentDataCache<IFamilyFacadeData>
	{
		public ConcurrentFamilyFacadeDataCache(IConcurrentEventPublisher eventPublisher)
			: base(eventPublisher)
		{
			Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
		}
	}
}
