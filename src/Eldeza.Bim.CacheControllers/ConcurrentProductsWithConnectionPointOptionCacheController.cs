/*
 * Supplies the products that carry the IProductWithConnectionPointDescription declaration as
 * IProductsWithConnectionPointOptionData. The inherited base selects those products from the
 * router and resolves each one to its product data cache entry, and this class only wraps the
 * resulting list.
 */
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.RepositoryDataCacheControllers;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Bim.Descriptions;
using System.Collections.Generic;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Prisarix.Guard;

namespace Eldeza.Bim.CacheControllers;

[RepositoryDataCacheController]
internal sealed class ConcurrentProductsWithConnectionPointOptionCacheController
    : ConcurrentProductsWithFamilyCacheController
    <
        IProductWithConnectionPointDescription,
        IProductsWithConnectionPointOptionData
    >
{
    public ConcurrentProductsWithConnectionPointOptionCacheController(
        IConcurrentCacheAccess<IProductData> productDataCacheAccess) 
        : base(productDataCacheAccess)
    {
        Guard.ThrowIf.Argument.IsNull(productDataCacheAccess);
    }

    protected override IProductsWithConnectionPointOptionData CreateDataByProducts(
        IReadOnlyList<IDataCacheEntry<IProductData>> entries)
    {
        Guard.ThrowIf.Argument.IsNull(entries);

        // The base CreateData builds the entries, one per description, in the order of the
        // incoming product descriptions.
        return new ProductsWithConnectionPointOptionData(entries);
    }
}
