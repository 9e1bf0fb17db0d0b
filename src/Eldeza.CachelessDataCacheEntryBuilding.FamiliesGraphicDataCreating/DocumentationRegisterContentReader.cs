/*
 * Builds the register content of a documentation set by walking the product's model views, adding
 * each view to a builder under the first kind it matches, and returning the built content.
 */
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;

namespace Eldeza.CachelessDataCacheEntryBuilding.FamiliesGraphicDataCreating
{
    public static class DocumentationRegisterContentReader
    {
        public static DocumentationRegisterContent Read(IReadOnlyProduct documentationSet)
        {
            Guard.ThrowIf.Argument.IsNull(documentationSet);

            var builder = new DocumentationRegisterContentBuilder();

            foreach (var view in documentationSet.ModelViewsRead)
            {
                AddEntry(builder, view);
            }

            return builder.Build();
        }

        private static void AddEntry(DocumentationRegisterContentBuilder builder, IReadOnlyProductView view)
        {
            var position = GetPosition(view);
            // The sort key combines the optional position facade, which is null when the view has
            // none, with the view's data object id.
            var sortKey = DocumentationSetOrderKey.Create(position, view.Id.DataObjectId.Id);

            // Checks run in a fixed priority: main set sheet, main set document, reference
            // document, attached document. A view exposing several of these is added only under
            // the first, and a view matching none is skipped.
            if (view.TryGetPredefinedFacade<IMainSetSheet>(out var mainSheet))
            {
                builder.AddMainSetSheet(sortKey, mainSheet.ToRegisterEntry());
                return;
            }

            if (view.TryGetPredefinedFacade<IMainSetDocument>(out var mainDocument))
            {
                builder.AddMainSetDocument(sortKey, mainDocument.ToRegisterEntry());
                return;
            }

            if (view.TryGetPredefinedFacade<IReferenceDocument>(out var referenceDocument))
            {
                builder.AddReferenceDocument(sortKey, referenceDocument.ToRegisterEntry());
                return;
            }

            if (view.TryGetPredefinedFacade<IAttachedDocument>(out var attachedDocument))
            {
                builder.AddAttachedDocument(sortKey, attachedDocument.ToRegisterEntry());
            }
        }

        private static IDocumentationSetViewPosition? GetPosition(IReadOnlyProductView view)
        {
            return view.TryGetPredefinedFacade<IDocumentationSetViewPosition>(out var position)
                ? position
                : null;
        }
    }
}
