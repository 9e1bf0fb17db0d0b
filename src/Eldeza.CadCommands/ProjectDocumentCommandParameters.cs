/*
 * Bundles the CAD document, the view id, and the cached view and product entries that a project
 * document command works on. The product id is derived from the view rather than passed
 * separately.
 */
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadCommands
{
    public sealed class ProjectDocumentCommandParameters
    {
        public ProjectDocumentCommandParameters(
            CadDocumentCookie document,
            ViewId viewId,
            IDataCacheEntry<ISpaceDwgViewData> dwgViewDataEntry,
            IDataCacheEntry<IProductData> productDataEntry)
        {
            // productDataEntry is checked first, so when several arguments are null the error
            // names it.
            Guard.ThrowIf.Argument.IsNull(productDataEntry, nameof(productDataEntry));
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));
            Guard.ThrowIf.Argument.IsNull(dwgViewDataEntry, nameof(dwgViewDataEntry));

            Document = document;
            DwgViewDataEntry = dwgViewDataEntry;
            ProductDataEntry = productDataEntry;
            // Taken from the view id, so ProductId always matches the model the view belongs to.
            ProductId = viewId.DataObjectId.ModelId;
            ViewId = viewId;
        }

        public CadDocumentCookie Document { get; }

        public ModelId ProductId { get; }

        public ViewId ViewId { get; }

        public IDataCacheEntry<ISpaceDwgViewData> DwgViewDataEntry { get; }

        public IDataCacheEntry<IProductData> ProductDataEntry { get; }
    }
}
