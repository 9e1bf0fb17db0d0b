/*
 * Builds the cached data for a table view document from its view description, adding the view's
 * category hierarchy looked up through an injected provider; the owner product id that arrives
 * with the description is not used.
 */
using Eldeza.DataCacheControllers.ProductDataCacheControllers;
using Eldeza.DataCacheControllers.ViewDataCacheControllers;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ViewDocuments;
using Eldeza.Bim.Descriptions;

namespace Eldeza.Bim.CacheControllers
{
    [ViewDataCacheController]
    sealed class ConcurrentTableViewDocumentCacheController : ConcurrentDocumentCacheController<
        ITableViewDescription, ITableViewData, IReadOnlyTableView>
    {
        private readonly IConcurrentViewCategoryHierarchyProvider _viewCategoryHierarchyProvider;

        public ConcurrentTableViewDocumentCacheController(IConcurrentViewCategoryHierarchyProvider viewCategoryHierarchyProvider)
        {
            Guard.ThrowIf.Argument.IsNull(viewCategoryHierarchyProvider, nameof(viewCategoryHierarchyProvider));
            _viewCategoryHierarchyProvider = viewCategoryHierarchyProvider;
        }

        /// <summary>
        /// The same ViewPath is both stored and passed to the hierarchy provider, so the stored
        /// path and the hierarchy describe the same view. Filtering families and the profile are
        /// copied from the description unchanged.
        /// </summary>
        public override ITableViewData CreateData(ViewDescriptionWithOwnerProductId<ITableViewDescription> viewDescriptionWithOwnerProductId)
        {
            var viewDescription = viewDescriptionWithOwnerProductId.ViewDescription;

            return new TableViewData(
              viewDescription.ViewPath,
              _viewCategoryHierarchyProvider.GetViewHierarchy(viewDescription.ViewPath),
              viewDescription.FilteringFamilies,
              viewDescription.TableViewProfile);
        }
    }
}
