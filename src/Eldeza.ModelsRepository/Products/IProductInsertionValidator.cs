/*
 * Checks whether one product may be added into another; on true errorDescription may be null,
 * otherwise it carries the reason.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.Views;

namespace Eldeza.ModelsRepository.Products;

public interface IProductInsertionValidator
{
    bool CanAddProduct(IReadOnlyProduct destinationProduct, IReadOnlyProduct newProduct, [MaybeNullWhen(true)] out string errorDescription);
}
