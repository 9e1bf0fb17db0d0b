/*
 * Resolves asynchronously how to insert a product into a destination on a view. The result can be
 * a failure, or a success with or without insertion details.
 */
using Eldeza.CadPlatform.Tasks;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadProjectDemo.Commands;

public interface IProductInsertionResolver
{
    CadTask<Functional.Fallible<Functional.Optional<InsertionDetails>>> ResolveAsync(
        ModelId destinationProductId,
        ViewId viewId,
        ProductId productToInsertId);
}
