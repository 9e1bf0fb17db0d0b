/*
 * Builds project-level sheet stamp check data from the per-documentation-set cache entries the
 * base class collects through the injected cache access. The only override, CreateProjectData,
 * wraps the finished constant list of entries in ProjectSheetStampChecksData.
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
    internal sealed class ConcurrentProjectSheetStampChecksDataCacheController
        : ConcurrentProjectDocumentationSetsDataCacheControllerBase<SheetStampChecksData, ProjectSheetStampChecksData>
    {
        public ConcurrentProjectSheetStampChecksDataCacheController(
            IConcurrentCacheAccess<SheetStampChecksData> sheetStampChecksCacheAccess)
            : base(sheetStampChecksCacheAccess)
        {
            // This null check runs only after the base constructor has already received the
            // argument.
            Guard.ThrowIf.Argument.IsNull(sheetStampChecksCacheAccess, nameof(sheetStampChecksCacheAccess));
        }

        protected override ProjectSheetStampChecksData CreateProjectData(
            Prisarix.Collections.WriteProtected.Constant.List.ConstantList<IDataCacheEntry<SheetStampChecksData>> sets)
        {
            // ConstantList is a struct, so a default, never-built instance is rejected here
            // instead of being wrapped.
            Guard.ThrowIf.Argument.IsStructNotInitialized(sets.IsValid, nameof(sets));

            return new ProjectSheetStampChecksData(sets);
        }
    }
}
