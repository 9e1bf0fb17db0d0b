/*
 * Shared base for cache controllers that turn a collection of product descriptions of one
 * declaration type into a cache data object. ConfigureRouter selects the products of type
 * TProductDescription and keeps only their description collection. CreateData resolves each
 * description to the entry of the IProductData cache keyed by its Id and passes the list to the
 * subclass's CreateDataByProducts. A subclass only chooses the description and data types and
 * wraps the entries.
 */
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.RepositoryDataCacheControllers;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Functional;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters.ContentSelectors;
using System.Collections.Generic;
using System.Linq;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Prisarix.Guard;

namespace Eldeza.Bim.CacheControllers;

internal abstract class ConcurrentProductsWithFamilyCacheController
    <TProductDescription, TCacheData>
    : IConcurrentRepositoryCacheController
    <IReadOnlyCollection<TProductDescription>, TCacheData>
    where TProductDescription : class, IProductDescription
    where TCacheData : class, IProductsWithFamilyData
{
    private readonly IConcurrentCacheAccess<IProductData> _productDataCacheAccess;

    protected ConcurrentProductsWithFamilyCacheController(
        IConcurrentCacheAccess<IProductData> productDataCacheAccess)
    {
        Guard.ThrowIf.Argument.IsNull(productDataCacheAccess);

        this._productDataCacheAccess = productDataCacheAccess;
    }

    public TCacheData CreateData(
        IReadOnlyCollection<TProductDescription> data)
    {
        Guard.ThrowIf.Argument.IsNull(data);
        
        // ToList materialises the entries eagerly and in input order, so every cache entry is
        // requested before the subclass sees the list; an empty collection yields an empty list.
        return this.CreateDataByProducts(
            data.Select(d => 
                this._productDataCacheAccess
                    .GetOrAddDataCacheEntry(new InstanceId(d.Id)))
                    .ToList());
    }
    
    public IRepositoryDescriptionRouter
    <
        IReadOnlyCollection<TProductDescription>
    > ConfigureRouter(
        IRepositoryDescriptionRouterWithNoneData router)
    {
        Guard.ThrowIf.Argument.IsNull(router);
        
        return router
            .With(selector => 
                selector
                    .SelectProducts<TProductDescription>())
            .SelectLightweight(data => data.Item1);
    }

    protected abstract TCacheData CreateDataByProducts(
        IReadOnlyList<IDataCacheEntry<IProductData>> entries);
}
