/*
 * Before a product instance is added, binds it to the construction that the given view marks as
 * current. Binding is best effort: an invalid current id skips it, and the result of a failed bind
 * is discarded without an exception.
 */
using Prisarix.Common.Guard;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.Attributes;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;

namespace Eldeza.Constructions.ProductInsertion;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class CurrentConstructionBindingInsertionHook :
    IProductInsertionHook
{
    public void OnProductAdding(
        IProduct destinationProduct,
        IProductInstance productInstance,
        IProductView productView)
    {
        Guard.ThrowIf.Argument.IsNull(destinationProduct);
        Guard.ThrowIf.Argument.IsNull(productInstance);
        Guard.ThrowIf.Argument.IsNull(productView);

        var currentConstructionId =
            ConstructionViewFamilies.GetCurrentConstructionId(productView.AsReadOnly());
        if (!currentConstructionId.IsValid)
        {
            return;
        }

        ConstructionBindings.TryBindToConstruction(
            destinationProduct,
            productInstance,
            currentConstructionId,
            out _);
    }
}
