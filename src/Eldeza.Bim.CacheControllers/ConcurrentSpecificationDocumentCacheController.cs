/*
 * Turns a specification view description into cached specification view data. The constructor
 * takes and null-checks a category hierarchy provider. CreateData takes the description's view
 * path, asks that provider for the hierarchy under this path, and returns new
 * SpecificationViewData holding the path, that hierarchy and the description's filtering families.
 */
using Eldeza.Bim.Descriptions;
using Eldeza.DataCacheControllers;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ViewDocuments;
using Eldeza.DataCacheControllers.ViewDataCacheControllers;
using static Guard.ThrowIf;

namespace Eldeza.Bim.CacheControllers
{
    [ViewDataCacheController]
    internal sealed partial class ConcurrentSpecificationDocumentCacheController :
        ConcurrentDocumentCacheController<ISpecificationViewDescription, ISpecificationViewData,
            IReadOnlySpecificationView>
    {
        /// <summary>
        /// Set once in the constructor and read on each CreateData call.
        /// </summary>
        private readonly IConcurrentViewCategoryHierarchyProvider _viewCategoryHierarchyProvider;

        /// <summary>
        /// Specification views take their category hierarchy from the shared provider, as space
        /// views do.
        /// </summary>
        public ConcurrentSpecificationDocumentCacheController(IConcurrentViewCategoryHierarchyProvider
            viewCategoryHierarchyProvider)
        {
            // Rejecting null here means CreateData can call the provider without checking it.
            Argument.IsNull(viewCategoryHierarchyProvider, nameof(viewCategoryHierarchyProvider));

            _viewCategoryHierarchyProvider = viewCategoryHierarchyProvider;
        }

        #region ConcurrentDocumentCacheController

        public override ISpecificationViewData CreateData(
            ViewDescriptionWithOwnerProductId<ISpecificationViewDescription> viewDescriptionWithOwnerProductId)
        {
            // The same ViewPath is both stored and used as the hierarchy lookup key.
            var viewDescription = viewDescriptionWithOwnerProductId.ViewDescription;

            // Only path, hierarchy and filtering families are kept; the owner product id is not
            // used.
            return new SpecificationViewData(viewDescription.ViewPath,
                _viewCategoryHierarchyProvider.GetViewHierarchy(viewDescription.ViewPath),
                viewDescription.FilteringFamilies);
        }

        #endregion
    }
}
