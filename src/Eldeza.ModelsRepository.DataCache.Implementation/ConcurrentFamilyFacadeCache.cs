/*
 * Cache of predefined family facades of one type, keyed by untyped family ids. Its public and
 * explicit interface members convert FamilyId arguments into the base class's untyped keys and
 * delegate to ConcurrentDataCache.
 */
using Eldeza.DataCacheControllers;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.Guard;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
	internal sealed class ConcurrentFamilyFacadeCache<TFacade> : ConcurrentDataCache<TFacade>,
		IConcurrentFamilyFacadeCacheInternal, IConcurrentCacheAccess<TFacade>
		where TFacade : class, IPredefinedFamilyFacade
	{
		public ConcurrentFamilyFacadeCache(IConcurrentEventPublisher eventPublisher)
			: base(eventPublisher)
		{
			Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
		}

		public void EnsureCacheEntryCreated(FamilyId id)
		{
			EnsureCacheEntryCreated(id.AsUntyped());
		}

		public void PushData(FamilyId familyId, IPredefinedFamilyFacade dataCache)
		{
			Guard.ThrowIf.Argument.IsNull(dataCache, nameof(dataCache));
			// The facade must be a TFacade; otherwise the cast throws InvalidCastException.
			PushData(familyId.AsUntyped(), (TFacade)dataCache);
		}

		IDataCacheEntry<IPredefinedFamilyFacade> IConcurrentFamilyFacadeCacheInternal.GetOrAddDataCacheEntry(FamilyId familyId)
		{
			return GetOrAddDataCacheEntry(familyId.AsUntyped());
		}

		void IConcurrentFamilyFacadeCacheInternal.ClearData(FamilyId familyId)
		{
			ClearData(familyId.AsUntyped());
		}

		public void RegisterDataCacheEntryRequested(InitializeDataCacheEventHandler handler)
		{
			Guard.ThrowIf.Argument.IsNull(handler, nameof(handler));

			// Each registration adds another subscription, so registering the same handler twice
			// makes it run twice per raise.
			DataCacheEntryRequested += handler;
		}
	}
}
