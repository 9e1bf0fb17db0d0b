/*
 * Builds project-wide mappings data from a collection of repository object ids. Each id is treated
 * as a ProductId, and the product's mappings entry is fetched or added in a shared concurrent
 * cache. The pairs are collected into a constant dictionary keyed by ProductId, so project data
 * can reach any product's entry by id. ConfigureRouter returns a router over the id-collection
 * type that CreateData takes. That router selects ids of products described by
 * INonConstructionProductDescription.
 */
using System;
using System.Collections.Generic;
using Eldeza.Constructions.Descriptions;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.RepositoryDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters.ContentSelectors;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.Constructions.CacheControllers;

/// <summary>
/// Provides a cache controller for <see cref="ProjectConstructionMappingsData"/>.
/// </summary>
[RepositoryDataCacheController]
internal sealed class ConcurrentProjectConstructionMappingsCacheController :
    IConcurrentRepositoryCacheController<IReadOnlyCollection<RepositoryObjectId>, ProjectConstructionMappingsData>
{
    /// <summary>
    /// Shared concurrent cache of per-product mappings data, used by CreateData to obtain one entry
    /// per product.
    /// </summary>
    private readonly IConcurrentCacheAccess<ProductConstructionMappingsData> _productMappingsDataCacheAccess;

    public ConcurrentProjectConstructionMappingsCacheController(
        IConcurrentCacheAccess<ProductConstructionMappingsData> productMappingsDataCacheAccess)
    {
        Guard.ThrowIf.Argument.IsNull(productMappingsDataCacheAccess);
        _productMappingsDataCacheAccess = productMappingsDataCacheAccess;
    }

    public ProjectConstructionMappingsData CreateData(IReadOnlyCollection<RepositoryObjectId> data)
    {
        Guard.ThrowIf.Argument.IsNull(data);

        // Presized to the number of ids; an empty input produces project data over an empty
        // dictionary.
        var builder = ConstantDictionary.CreateBuilder<ProductId, IDataCacheEntry<ProductConstructionMappingsData>>(
            data.Count);

        foreach (var item in data)
        {
            var productId = new ProductId(item);
            // AsUntyped turns the typed ProductId into the untyped key the cache access expects,
            // while the typed id stays as the dictionary key.
            var cacheEntry = _productMappingsDataCacheAccess.GetOrAddDataCacheEntry(productId.AsUntyped());

            builder.Add(productId, cacheEntry);
        }

        return new ProjectConstructionMappingsData(builder.MoveToConstant());
    }

    public IRepositoryDescriptionRouter<IReadOnlyCollection<RepositoryObjectId>> ConfigureRouter(
        IRepositoryDescriptionRouterWithNoneData router)
    {
        Guard.ThrowIf.Argument.IsNull(router);

        // Only product ids are kept: the lightweight selection maps each product to its Id, and
        // Item1 unwraps that result from the tuple.
        return router
            .With(selector => selector.SelectProducts<INonConstructionProductDescription>()
                .SelectLightweight(product => product.Id))
            .SelectLightweight(tuple => tuple.Item1);
    }
}
