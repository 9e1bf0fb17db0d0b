/*
 * Records which products, product views and product instances appear in a family composition list,
 * so a later composition id can be checked against them.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation.PropertyPage.CalculationDependencies;

internal sealed class CalculationDependenciesCompositionsData
{
    private readonly HashSet<ModelId> _affectedProducts = new();
    private readonly HashSet<InstanceId> _affectedViews = new();
    private readonly HashSet<InstanceId> _affectedProductInstances = new();

    public void AddFamilyListDependencies(IReadOnlyList<IReadOnlyFamilyComposition> familyCompositions)
    {
        Guard.ThrowIf.Argument.IsNull(familyCompositions);

        // An instance also records its product, and items of any other kind are ignored.
        foreach (var item in familyCompositions.ToReadOnly())
        {
            if (item is IReadOnlyProduct product)
            {
                _ = _affectedProducts.Add(product.ProductId);
            }
            else if (item is IReadOnlyProductInstance instance)
            {
                _ = _affectedProducts.Add(instance.Product.ProductId);
                _ = _affectedProductInstances.Add(instance.Id.AsUntyped());
            }
            else if (item is IReadOnlyProductView view)
            {
                _ = _affectedViews.Add(view.Id.AsUntyped());
            }
        }
    }

    public bool ContainsFamilyCompositionId(InstanceId familyCompositionId)
    {
        // A product matches by the model id of the given id's data object, so any id under a
        // recorded product's model counts; views and instances must match the whole id.
        return _affectedProducts.Contains(familyCompositionId.DataObjectId.ModelId) || _affectedViews.Contains(familyCompositionId) ||
               _affectedProductInstances.Contains(familyCompositionId);
    }
}
