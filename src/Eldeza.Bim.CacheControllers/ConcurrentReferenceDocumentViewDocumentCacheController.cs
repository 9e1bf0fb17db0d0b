/*
 * Creates reference document view data from a view description paired with its owner product id.
 * The view path comes from the description and the product id from the pair. The category
 * hierarchy is always empty and the filter array always has no elements. The position is read from
 * the description's documentation set view position through GetPositionOrZero.
 */
using Eldeza.Bim.Descriptions;
using Eldeza.DataCacheControllers.ViewDataCacheControllers;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ViewDocuments;

using System;

namespace Eldeza.Bim.CacheControllers
{
    [ViewDataCacheController]
    internal sealed class ConcurrentReferenceDocumentViewDocumentCacheController
        : ConcurrentDocumentCacheController<
            IReferenceDocumentViewDescription,
            IReferenceDocumentViewData,
            IReadOnlyReferenceDocumentView>
    {
        public override IReferenceDocumentViewData CreateData(
            ViewDescriptionWithOwnerProductId<IReferenceDocumentViewDescription> viewDescriptionWithOwnerProductId)
        {
            var viewDescription = viewDescriptionWithOwnerProductId.ViewDescription;

            // Filters and categories are not taken from the description, so every instance starts
            // with empty ones.
            return new ReferenceDocumentViewData(
                viewDescription.ViewPath,
                CategoryHierarchy.Empty,
                viewDescriptionWithOwnerProductId.ProductId,
                Array.Empty<IViewDocumentFilter>(),
                viewDescription.DocumentationSetViewPosition.GetPositionOrZero());
        }
    }
}
