/*
 * Tries to add an instance of one product into another under a view. On true productInstance is
 * non-null; on false errorDescription may explain the failure.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.Views;

namespace Eldeza.ModelsRepository.Products;

public interface IProductInstanceInserter
{
    bool TryAddProductInstance(IProduct destinationProduct, IProduct instantiatedProduct, IProductView productView, [MaybeNullWhen(false)] out IProductInstance productInstance, [MaybeNullWhen(true)] out string errorDescription);
}
