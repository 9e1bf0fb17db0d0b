/*
 * Carries the two results of product publishing together: the repository product for each exchange
 * product, and the repository product that each exchange product's instances are created on.
 */
namespace Eldeza.Api.CollaborationRepository.Publishing;

using Eldeza.Api.Model;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

internal sealed class ProductsPublication
{
    public ProductsPublication(ConstantDictionary<IReadOnlyExchangeProduct, IProduct> products, ConstantDictionary<IReadOnlyExchangeProduct, IProduct> instancedProducts)
    {
        // Both maps must be initialized structs; a default value is rejected.
        Guard.ThrowIf.Argument.IsStructNotInitialized(products.IsValid);
        Guard.ThrowIf.Argument.IsStructNotInitialized(instancedProducts.IsValid);

        Products = products;
        InstancedProducts = instancedProducts;
    }

    public ConstantDictionary<IReadOnlyExchangeProduct, IProduct> Products { get; }

    public ConstantDictionary<IReadOnlyExchangeProduct, IProduct> InstancedProducts { get; }
}
