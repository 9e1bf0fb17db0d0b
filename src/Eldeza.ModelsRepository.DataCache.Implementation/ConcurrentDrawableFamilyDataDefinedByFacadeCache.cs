/*
 * Generic cache for one facade-defined family data type that forwards the event publisher to
 * ConcurrentDataCache. It also exposes IConcurrentDataCacheOfDrawableFamilyDataDefinedByFacade,
 * the interface through which the drawable family handler receives its caches.
 */
using Eldeza.EventBroker;

using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
	internal sealed class ConcurrentDrawableFamilyDataDefinedByFacadeCache<TFamilyData> :
		ConcurrentDataCache<TFamilyData>, IConcurrentDataCacheOfDrawableFamilyDataDefinedByFacade
		where TFamilyData : class, IDrawableFamilyDataDefinedByFacade
	{
		public ConcurrentDrawableFamilyDataDefinedByFacadeCache(IConcurrentEventPublisher eventPublisher)
			: base(eventPublisher)
		{
			Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
		}
	}
}
