/*
 * Looks up a product's construction mappings by id and returns them only when the product has an
 * entry whose data is loaded; otherwise the out value is null and the result false.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.Constructions;

public sealed partial class ProjectConstructionMappingsData
{
    /// <summary>
    /// Tries to get the loaded construction mappings of the product.
    /// </summary>
    public bool TryGetProductMappings(ProductId productId, [NotNullWhen(true)] out ProductConstructionMappingsData? productMappings)
    {
        if (_productsById.TryGetValue(productId, out var cacheEntry) && cacheEntry!.TryGetData(out var mappings))
        {
            productMappings = mappings;
            return true;
        }

        productMappings = null;
        return false;
    }
}
