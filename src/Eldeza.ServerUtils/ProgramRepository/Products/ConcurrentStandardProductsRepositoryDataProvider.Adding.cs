/*
 * Offers a product to the family providers and gathers all of their products into one constant
 * list; both walk the same provider dictionary.
 */
namespace Eldeza.ServerUtils.ProgramRepository.Products;

using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;

internal sealed partial class ConcurrentStandardProductsRepositoryDataProvider
{
    /// <summary>
    /// Hands the product to every family's provider; true when one of them took it.
    /// </summary>
    public bool TryAdd(IReadOnlyProduct product)
    {
        Guard.ThrowIf.Argument.IsNull(product);

        var added = false;
        foreach (var provider in _specificStandardComponentsDataProviders.Values)
        {
            // Non-short-circuit |= keeps offering the product to every provider after one accepts,
            // so a product matching several families reaches each.
            added |= provider.AddIfContainsFamily(product);
        }

        return added;
    }

    private ConstantList<IProgramProductData> BuildProducts()
    {
        // Zero initial capacity; products append in the dictionary's enumeration order.
        var products = ConstantList.CreateBuilder<IProgramProductData>(0);
        foreach (var provider in _specificStandardComponentsDataProviders.Values)
        {
            products.AddRange(provider.GetProducts().AsEnumerable());
        }

        return products.MoveToConstant();
    }
}
