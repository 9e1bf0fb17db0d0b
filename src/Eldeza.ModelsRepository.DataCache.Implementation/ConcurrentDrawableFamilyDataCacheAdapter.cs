/*
 * Adapts the non-generic drawable-family cache interface to a cache of facade-defined family data
 * for one family type, TFamily. The explicit interface methods check or convert their arguments
 * and pass them to private typed methods. Those methods key the cache by the untyped family id.
 */
using System.Collections.Generic;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Grips;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;

using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
	internal sealed class ConcurrentDrawableFamilyDataCacheAdapter<TFamily> : IConcurrentDrawableFamilyDataCacheAdapter
		where TFamily : class, IDrawable
	{
		private readonly IConcurrentDataCacheInternal<IDrawableFamilyDataDefinedByFacade<TFamily>> _familyDataCache;

		public ConcurrentDrawableFamilyDataCacheAdapter(
			IConcurrentDataCacheInternal<IDrawableFamilyDataDefinedByFacade<TFamily>> familyDataCache)
		{
			Guard.ThrowIf.Argument.IsNull(familyDataCache, nameof(familyDataCache));
			_familyDataCache = familyDataCache;
		}

		IDataCacheEntry<IDrawableFamilyDataDefinedByFacade> IConcurrentDrawableFamilyDataCacheAdapter.PushData(
			FamilyId familyId,
			IReadOnlyList<IDataCacheEntry<GripGroup>> gripGroups,
			IDataCacheEntry<IPredefinedFamilyFacade> familyCache)
		{
			Guard.ThrowIf.Argument.IsNull(gripGroups, nameof(gripGroups));
			Guard.ThrowIf.Argument.IsNull(familyCache, nameof(familyCache));

			// The facade entry must really be an IDataCacheEntry<TFamily>; any other entry makes
			// this cast throw InvalidCastException at run time.
			return PushData(familyId, gripGroups, (IDataCacheEntry<TFamily>)(object)familyCache);
		}

		IDataCacheEntry<IDrawableFamilyDataDefinedByFacade> IConcurrentDrawableFamilyDataCacheAdapter.TryGetData(
			FamilyId familyId)
		{
			return TryGetData(familyId);
		}

		private IDataCacheEntry<IDrawableFamilyDataDefinedByFacade<TFamily>> TryGetData(FamilyId familyId)
		{
			// The null-forgiving operator only silences the compiler, so a null from
			// GetCacheEntryOrNull is passed straight back to callers.
			return ((IConcurrentDataCache<IDrawableFamilyDataDefinedByFacade<TFamily>>)_familyDataCache).GetCacheEntryOrNull(familyId.AsUntyped())!;
		}

		private IDataCacheEntry<IDrawableFamilyDataDefinedByFacade<TFamily>> PushData(
			FamilyId familyId,
			IReadOnlyList<IDataCacheEntry<GripGroup>> gripGroups,
			IDataCacheEntry<TFamily> familyCache)
		{
			// Every call wraps the grip groups and the typed facade entry in a new data object;
			// nothing checks for an existing entry first.
			var drawableFamilyData = new DrawableFamilyDataDefinedByFacade<TFamily>(gripGroups, familyCache);
			return _familyDataCache.PushData(familyId.AsUntyped(), drawableFamilyData);
		}
	}
}
