/*
 * Produces cached data for space DWG views that are not documentation sheets. CreateData joins the
 * view description's path and parameters with the owning product id and a category hierarchy that
 * the injected provider resolves from the same path. The ConcurrentDocumentCacheController base
 * supplies the surrounding caching machinery, and this class overrides CreateData.
 */
using Eldeza.DataCacheControllers;
using Eldeza.Bim.Descriptions;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ViewDocuments;
using Eldeza.DataCacheControllers.ViewDataCacheControllers;
using static Guard.ThrowIf;

namespace Eldeza.Bim.CacheControllers
{
    [ViewDataCacheController]
    internal sealed partial class ConcurrentSpaceViewDocumentCacheController :
        ConcurrentDocumentCacheController<INotDocumentationSheetSpaceDwgViewDescription, ISpaceDwgViewData,
            IReadOnlyProductSpaceDwgView>
    {
        /// <summary>
        /// Set once in the constructor and consulted on every CreateData call to turn a view path
        /// into its category hierarchy.
        /// </summary>
        private readonly IConcurrentViewCategoryHierarchyProvider _viewCategoryHierarchyProvider;

        public ConcurrentSpaceViewDocumentCacheController(IConcurrentViewCategoryHierarchyProvider
            viewCategoryHierarchyProvider)
        {
            // A null provider fails construction, so CreateData can call it without checking.
            Argument.IsNull(viewCategoryHierarchyProvider, nameof(viewCategoryHierarchyProvider));

            _viewCategoryHierarchyProvider = viewCategoryHierarchyProvider;
        }

        #region ConcurrentDocumentCacheController

        public override ISpaceDwgViewData CreateData(
            ViewDescriptionWithOwnerProductId<INotDocumentationSheetSpaceDwgViewDescription>
                viewDescriptionWithOwnerProductId)
        {
            // The view path read here serves twice, stored as-is and used as the hierarchy lookup
            // key, so both values describe the same view.
            INotDocumentationSheetSpaceDwgViewDescription viewDescription =
                viewDescriptionWithOwnerProductId.ViewDescription;

            // Arguments are positional: path, hierarchy, owner product id, filtering families,
            // then the general, space and isometric DWG parameters in that order.
            return new SpaceDwgViewData(viewDescription.ViewPath,
                _viewCategoryHierarchyProvider.GetViewHierarchy(viewDescription.ViewPath),
                viewDescriptionWithOwnerProductId.ProductId, viewDescription.FilteringFamilies,
                viewDescription.DwgViewParameters, viewDescription.SpaceDwgViewParameters,
                viewDescription.IsometricDwgViewParameters);
        }

        #endregion
    }
}
