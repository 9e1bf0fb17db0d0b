using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Guard;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.DataCache.Constructions;

/// <summary>
/// Data of the products that have construction-specific behavior.
/// </summary>
public sealed class ProductsWithConstructionData : IDataWithInnerEntries
{
    public ProductsWithConstructionData(ConstantList<ProductWithConstruction> products)
    {
        // Rejects a default ConstantList, whose enumeration would not be valid.
        Guard.ThrowIf.Argument.IsStructNotInitialized(products.IsValid, nameof(products));

        Products = products;
    }

    /// <summary>
    /// Gets the products that have construction-specific behavior.
    /// </summary>
    public ConstantList<ProductWithConstruction> Products { get; }

    public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries
    {
        get
        {
            foreach (var product in Products)
            {
                // Only the product entries are inner entries; Kind carries no cache entry.
                yield return product.Product;
            }
        }
    }
}

/// <summary>
/// The data of a product that has construction-specific behavior.
/// </summary>
public sealed class ProductWithConstruction
{
    /// <summary>
    /// A null product entry is rejected.
    /// </summary>
    public ProductWithConstruction(IDataCacheEntry<IProductData> product, ConstructionKind kind)
    {
        Guard.ThrowIf.Argument.IsNull(product);

        Product = product;
        Kind = kind;
    }

    /// <summary>
    /// The product.
    /// </summary>
    public IDataCacheEntry<IProductData> Product { get; }

    /// <summary>
    /// The kind of construction to which the product belongs.
    /// </summary>
    public ConstructionKind Kind { get; }
}
