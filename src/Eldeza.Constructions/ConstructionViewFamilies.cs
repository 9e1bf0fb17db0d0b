/*
 * Links product views to constructions. The current construction id comes from the view's
 * IViewCurrentConstruction facade, or is Empty when the view has none. The placement is found by
 * looking that id up in the product's construction tree. EnsureAddedToViews gives each space DWG
 * view of a non-construction product the current-construction and visible-constructions-selection
 * families.
 */
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Eldeza.ViewDocuments;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Constructions;

public static class ConstructionViewFamilies
{
    public static ProductInstanceId GetCurrentConstructionId(IReadOnlyProductView view)
    {
        ThrowIf.Argument.IsNull(view);

        return view.TryGetPredefinedFacade(out IViewCurrentConstruction? viewCurrentConstructionFamilyFacade)
            ? viewCurrentConstructionFamilyFacade.ConstructionId
            : ProductInstanceId.Empty;
    }

    public static bool TryGetCurrentConstructionPlacement(
        IReadOnlyProduct product,
        IReadOnlyProductView view,
        out TransformationMatrix placement)
    {
        ThrowIf.Argument.IsNull(product);
        ThrowIf.Argument.IsNull(view);
        // The placement out value is meaningful only when this returns true.
        return ConstructionNavigation.TryGetConstructionInTree(
            product,
            GetCurrentConstructionId(view),
            out _,
            out placement);
    }

    public static void EnsureAddedToViews(IProduct product)
    {
        ThrowIf.Argument.IsNull(product);

        if (product.ContainsPredefinedFamilies<IConstruction>())
            return; // Constructions are skipped

        // Both family handles are declared once and passed by reference to each qualifying view,
        // so whatever TryAddPredefinedFamily stores in them carries over to the next view.
        ViewPredefinedFamily<IViewCurrentConstruction> viewCurrentConstructionFamily = default;
        ViewPredefinedFamily<IVisibleConstructionsSelection> visibleConstructionsSelectionFamily = default;
        foreach (IProductView view in product.ModelViews)
        {
            // Only space DWG views get the families, and all other model views are left unchanged.
            if (view is IProductSpaceDwgView productSpaceDwgView)
            {
                productSpaceDwgView.TryAddPredefinedFamily(ref viewCurrentConstructionFamily);
                productSpaceDwgView.TryAddPredefinedFamily(ref visibleConstructionsSelectionFamily);
            }
        }
    }
}
