/*
 * Reads a documentation subtype from a product view by mapping the family type of the first facade
 * of the requested kind, or reports false with a default subtype.
 */
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Views;
using Prisarix.Common.Guard;

namespace Eldeza.Editor.Basic.Reactors.Documentation
{
    internal static class DocumentationSubtypeReader
    {
        public static bool TryRead<TFacade>(IReadOnlyProductView view, out DocumentationSubtype subtype) where TFacade : class, IPredefinedFamilyFacade
        {
            Guard.ThrowIf.Argument.IsNull(view, nameof(view));

            // The loop returns on its first pass, so further facades are ignored and an empty
            // sequence falls through to false.
            foreach (TFacade currentDocumentationSetFacade in view.GetPredefinedFacades<TFacade>())
            {
                subtype = DocumentationSubtypes.FromFamilyType(currentDocumentationSetFacade.GetPredefinedFamilyFacadeType());
                return true;
            }

            subtype = default;
            return false;
        }
    }
}
