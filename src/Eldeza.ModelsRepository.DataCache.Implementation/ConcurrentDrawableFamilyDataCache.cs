/*
 * Composite cache of drawable object data that ConcurrentCompositeDataCache builds from the given
 * simple caches. It adds no behaviour of its own, and its null check runs only after the base has
 * received the list.
 */
using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
	[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
	internal sealed class ConcurrentDrawableFamilyDataCache : ConcurrentCompositeDataCache<IDrawableObjectData>
	{
		public ConcurrentDrawableFamilyDataCache(IReadOnlyList<IConcurrentSimpleDataCache> dataCaches)
			: base(dataCaches)
		{
			Guard.ThrowIf.Argument.IsNull(dataCaches, nameof(dataCaches));
		}
	}
}
