/*
 * Composite cache of DWG view data that ConcurrentCompositeDataCache builds from the given simple
 * caches. It adds no behaviour of its own, and its null check runs after the base has received the
 * list.
 */
using System.Collections.Generic;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;

using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
	[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
	internal sealed class ConcurrentDwgViewDataCache : ConcurrentCompositeDataCache<IDwgViewData>
	{
		public ConcurrentDwgViewDataCache(IReadOnlyList<IConcurrentSimpleDataCache> dataCaches)
			: base(dataCaches)
		{
			Guard.ThrowIf.Argument.IsNull(dataCaches, nameof(dataCaches));
		}
	}
}
