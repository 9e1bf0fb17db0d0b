using Eldeza.ModelsRepository.Views;

namespace Eldeza.ModelsRepository.Products;

/// <summary>
/// Step run after a product instance has been placed inside a product from a view.
/// </summary>
public interface IProductInsertionHook
{
    /// <summary>
    /// Called with the product the instance was added to, the instance just created and the view it was added from.
    /// </summary>
    void OnProductAdding(IProduct destinationProduct, IProductInstance productInstance, IProductView productView);
}
