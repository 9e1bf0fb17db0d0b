/*
 * Answers which products in the project have constructions, reading the cached product list for
 * the current server repository on each call. Both methods treat a missing cache entry as no
 * products, returning an empty list or false.
 */
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Constructions;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Constructions.ClientLogic;

[InstancePerMatchingLifetimeScope(typeof(Core.Container.LifetimeScopes.IProjectLifetimeTag))]
sealed class ConcurrentConstructionProductsProvider : IConcurrentConstructionProductsProvider
{
    private readonly IConcurrentDataCache<ProductsWithConstructionData> _productsWithConstructionCache;
    private readonly IConcurrentServerRepository _serverRepository;

    public ConcurrentConstructionProductsProvider(IConcurrentDataCache<ProductsWithConstructionData> productsWithConstructionCache,
        IConcurrentServerRepository serverRepository)
    {
        Guard.ThrowIf.Argument.IsNull(productsWithConstructionCache, nameof(productsWithConstructionCache));
        Guard.ThrowIf.Argument.IsNull(serverRepository, nameof(serverRepository));
        _productsWithConstructionCache = productsWithConstructionCache;
        _serverRepository = serverRepository;
    }

    /// <summary>
    /// Lists every cached product except excludedProductId, also skipping products whose GetData
    /// returns null. The result can therefore be shorter than Products.Count, which serves only as
    /// the initial capacity.
    /// </summary>
    public List<ConstructionProduct> GetConstructionProductsExcept(ModelId excludedProductId)
    {
        if (!_productsWithConstructionCache.TryGetCachedData(_serverRepository.RepositoryId, out var cachedProducts))
            return new List<ConstructionProduct>();
        var result = new List<ConstructionProduct>(cachedProducts.Products.Count);
        foreach (var productWithConstruction in cachedProducts.Products)
        {
            // The id is read through IDataCacheEntry and reduced to its ModelId so it can be
            // compared with the argument.
            var productId = ((IDataCacheEntry)productWithConstruction.Product).Id.DataObjectId.ModelId;
            if (productId.Equals(excludedProductId))
                continue;
            var productData = productWithConstruction.Product.GetData();
            if (productData is null)
                continue;
            result.Add(new ConstructionProduct(productId, productData.ProductName.Name, productWithConstruction.Kind));
        }

        return result;
    }

    /// <summary>
    /// A linear scan over the cached products. Unlike GetConstructionProductsExcept, it does not
    /// check GetData, so a product can count here yet be missing from that list.
    /// </summary>
    public bool IsConstructionProduct(ModelId productId)
    {
        if (!_productsWithConstructionCache.TryGetCachedData(_serverRepository.RepositoryId, out var cachedProducts))
            return false;
        foreach (var productWithConstruction in cachedProducts.Products)
            if (((IDataCacheEntry)productWithConstruction.Product).Id.DataObjectId.ModelId.Equals(productId))
                return true;
        return false;
    }
}
