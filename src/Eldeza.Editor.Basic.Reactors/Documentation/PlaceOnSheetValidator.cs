/*
 * Checks whether a view may be placed on a sheet and yields a message from the resource strings
 * when not: the target view must contain an IDocumentationSheet family, and the source view's
 * model must be a product found through the read access that has no INonModelProduct family.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Views;
using Prisarix.Common.Guard;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Editor.Basic.Reactors.Documentation
{
    internal static class PlaceOnSheetValidator
    {
        public static bool TryGetError(IRepositoryReadAccess readAccess, IReadOnlyProductView targetView, ViewId sourceViewId, [MaybeNullWhen(false)] out string error)
        {
            Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
            Guard.ThrowIf.Argument.IsNull(targetView, nameof(targetView));
            
            // The target check runs first and short-circuits, so when both fail the target message
            // is reported, and the source product is looked up only once the target passes.
            return TryGetTargetError(targetView, out error) || TryGetSourceError(readAccess, sourceViewId, out error);
        }
        
        public static bool TryGetSourceError(IRepositoryReadAccess readAccess, ViewId sourceViewId, [MaybeNullWhen(false)] out string error)
        {
            Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));

            // A source model that cannot be found gets the same message as one carrying a
            // non-model family.
            if (!readAccess.TryGetProduct(sourceViewId.ModelId, out var sourceProduct) || sourceProduct.ContainsPredefinedFamilies<INonModelProduct>())
            {
                error = Resources.Strings.OnlyModelProductViewCanBePlaced;
                return true;
            }
            
            error = null;
            return false;
        }
        
        public static bool TryGetTargetError(IReadOnlyProductView targetView, [MaybeNullWhen(false)] out string error)
        {
            Guard.ThrowIf.Argument.IsNull(targetView, nameof(targetView));

            if (!targetView.ContainsPredefinedFamilies<IDocumentationSheet>())
            {
                error = Resources.Strings.OnlyDocumentationSheetCanContainPlacedViews;
                return true;
            }
            
            error = null;
            return false;
        }
    }
}
