/*
 * Resolves the inputs a project document command needs from a CAD document by following a chain of
 * lookups. The document's database id leads to a view id, the view id to a DWG view data cache
 * entry, that entry's data to a product id, and the product id to a product data cache entry. If
 * any link is missing, it returns false with default parameters; otherwise it bundles the
 * document, the view id and both cache entries. One instance exists per project lifetime scope.
 */
using Eldeza.CadViewDocuments;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.CadInterop.Objects.Primitives;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.CadCommands.Implementation.Project
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentProjectDocumentCommandParametersProvider
        :
        IConcurrentProjectDocumentCommandParametersProvider
    {
        private readonly IConcurrentReadOnlyDwgViewDocumentContainer _documentContainer;
        private readonly IConcurrentDataCache<ISpaceDwgViewData> _documentDataCache;
        private readonly IConcurrentDataCache<IProductData> _productDataCache;

        public ConcurrentProjectDocumentCommandParametersProvider(
            IConcurrentReadOnlyDwgViewDocumentContainer documentContainer,
            IConcurrentDataCache<ISpaceDwgViewData> documentDataCache,
            IConcurrentDataCache<IProductData> productDataCache)
        {
            Guard.ThrowIf.Argument.IsNull(documentContainer);
            Guard.ThrowIf.Argument.IsNull(documentDataCache);
            Guard.ThrowIf.Argument.IsNull(productDataCache);

            _documentContainer = documentContainer;
            _documentDataCache = documentDataCache;
            _productDataCache = productDataCache;
        }

        public bool TryGetParameters(
            CadDocumentCookie document,
            [MaybeNullWhen(false)] out ProjectDocumentCommandParameters parameters)
        {
            Guard.ThrowIf.Argument.IsNull(document);

            // Fails when the container has no view id for the document's database.
            if (!_documentContainer.TryGetViewId(document.Database.Id, out var documentId))
            {
                parameters = default;
                return false;
            }

            if (!_documentDataCache.TryGetCacheEntry(documentId.AsUntyped(), out var documentDataCacheEntry))
            {
                parameters = default;
                return false;
            }

            // The || short-circuits, so the product cache is queried only when the view entry
            // yields data; productDataCacheEntry is definitely assigned afterwards only because
            // both calls then ran.
            if (!documentDataCacheEntry.TryGetData(out var spaceViewData)
                ||
                !_productDataCache.TryGetCacheEntry(spaceViewData.ProductId.AsUntyped(), out var productDataCacheEntry))
            {
                parameters = default;
                return false;
            }

            // The cache entries themselves are passed, not the data read from them.
            parameters =
                new ProjectDocumentCommandParameters(
                    document: document,
                    viewId: documentId,
                    dwgViewDataEntry: documentDataCacheEntry,
                    productDataEntry: productDataCacheEntry);

            return true;
        }
    }
}
