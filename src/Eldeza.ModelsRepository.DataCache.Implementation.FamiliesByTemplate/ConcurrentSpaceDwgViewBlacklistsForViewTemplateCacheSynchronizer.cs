/*
 * Makes sure a cache entry for ISpaceDwgViewBlacklistsForViewTemplate data exists for each view in
 * a given list, using the cache access service for creation.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DataCacheControllers;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataCache.Synchronization;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentSpaceDwgViewBlacklistsForViewTemplateCacheSynchronizer : IConcurrentOnOpenDrawingViewCacheSynchronizer
    {
        private readonly IConcurrentCacheAccess<ISpaceDwgViewBlacklistsForViewTemplate> _access;

        public ConcurrentSpaceDwgViewBlacklistsForViewTemplateCacheSynchronizer(IConcurrentCacheAccess<ISpaceDwgViewBlacklistsForViewTemplate> access)
        {
            Guard.ThrowIf.Argument.IsNull(access);

            _access = access;
        }

        /// <summary>
        /// Entries are keyed by the untyped view id. Because an existing entry is reused, views
        /// already cached and ids repeated in the list cause no duplicates. The returned entry is
        /// not needed here.
        /// </summary>
        public void EnsureCacheCreated(ConstantList<ViewId> viewIds)
        {
            // The list must be initialized; an empty list creates nothing.
            Guard.ThrowIf.Argument.IsStructNotInitialized(viewIds.IsValid);

            foreach (var viewId in viewIds)
            {
                _ = _access.GetOrAddDataCacheEntry(viewId.AsUntyped());
            }
        }
    }
}
