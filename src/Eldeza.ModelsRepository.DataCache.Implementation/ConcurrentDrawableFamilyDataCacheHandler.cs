/*
 * Maps each drawable family type to the facade-defined family data cache that serves it, and hands
 * out adapters over those caches. The type-to-cache map is built once in the constructor through
 * reflection. Adapters are created on the first request for a family type and reused after that.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;

using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
	[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
	internal sealed class ConcurrentDrawableFamilyDataCacheHandler : IConcurrentDrawableFamilyDataCacheHandler
	{
		private readonly IReadOnlyDictionary<Type, IConcurrentDataCacheOfDrawableFamilyDataDefinedByFacade> _dataCaches;
		private readonly ConcurrentDictionary<Type, IConcurrentDrawableFamilyDataCacheAdapter> _adapters =
			new ConcurrentDictionary<Type, IConcurrentDrawableFamilyDataCacheAdapter>();

		public ConcurrentDrawableFamilyDataCacheHandler(IReadOnlyList<IConcurrentDataCacheOfDrawableFamilyDataDefinedByFacade> dataCaches)
		{
			Guard.ThrowIf.Argument.IsNull(dataCaches, nameof(dataCaches));

			// Two caches for the same family type make ToDictionary throw, so each family type can
			// have only one cache.
			_dataCaches = dataCaches.ToDictionary(GetFamilyDataCacheType, f => f);
		}

		public IConcurrentDrawableFamilyDataCacheAdapter BuildAdapter(Type familyType)
		{
			Guard.ThrowIf.Argument.IsNull(familyType, nameof(familyType));

			// A family type with no cache makes the indexer throw KeyNotFoundException. Under
			// concurrent calls the factory may run more than once, but only one adapter per type
			// is stored and returned.
			return _adapters.GetOrAdd(
				familyType,
				type => (IConcurrentDrawableFamilyDataCacheAdapter)Activator.CreateInstance(
					typeof(ConcurrentDrawableFamilyDataCacheAdapter<>).MakeGenericType(type),
					_dataCaches[type]));
		}

		/// <summary>
		/// Example: a cache implementing
		/// IConcurrentDataCache&lt;IDrawableFamilyDataDefinedByFacade&lt;F&gt;&gt; yields that
		/// interface, then its data type, then F. Single throws unless there is exactly one such
		/// interface and each generic type has exactly one argument.
		/// </summary>
		private static Type GetFamilyDataCacheType(IConcurrentDataCacheOfDrawableFamilyDataDefinedByFacade dataCache)
		{
			var dataCacheInterface = dataCache.GetType().GetInterfaces()
				.Single(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IConcurrentDataCache<>));
			Guard.ThrowIf.Variable.IsNull(dataCacheInterface, nameof(dataCacheInterface));

			var familyDataInterface = dataCacheInterface.GetGenericArguments().Single();
			Guard.ThrowIf.Variable.IsNull(familyDataInterface, nameof(familyDataInterface));

			var familyType = familyDataInterface.GetGenericArguments().Single();
			Guard.ThrowIf.Variable.IsNull(familyType, nameof(familyType));

			return familyType;
		}
	}
}
