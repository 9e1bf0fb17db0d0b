/*
 * Builds project-level tables-in-stamps data from the per-documentation-set cache entries the base
 * class collects through the injected cache access. CreateProjectData only wraps the finished
 * constant list of entries in ProjectTablesInStampsData.
 */
using System.Collections.Generic;

using Eldeza.Bim.Descriptions;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.RepositoryDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters.ContentSelectors;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Bim.CacheControllers
{
    [RepositoryDataCacheController]
    internal sealed class ConcurrentProjectTablesInStampsDataCacheController
        : ConcurrentProjectDocumentationSetsDataCacheControllerBase<DocumentationSetTablesInStampsData, ProjectTablesInStampsData>
    {
        public ConcurrentProjectTablesInStampsDataCacheController(
            IConcurrentCacheAccess<DocumentationSetTablesInStampsData> setTablesInStampsCacheAccess)
            : base(setTablesInStampsCacheAccess)
        {
            Guard.ThrowIf.Argument.IsNull(setTablesInStampsCacheAccess, nameof(setTablesInStampsCacheAccess));
        }

        protected override ProjectTablesInStampsData CreateProjectData(
            Prisarix.Collections.WriteProtected.Constant.List.ConstantList<IDataCacheEntry<DocumentationSetTablesInStampsData>> sets)
        {
            // Rejects a default, never-built ConstantList struct before it is wrapped.
            Guard.ThrowIf.Argument.IsStructNotInitialized(sets.IsValid, nameof(sets));

            return new ProjectTablesInStampsData(sets);
        }
    }
}
