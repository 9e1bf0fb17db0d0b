/*
 * Builds project-wide bindings data from a collection of repository object ids. For each id it
 * fetches or adds the per-product bindings entry in a shared concurrent cache, then packs those
 * entries into a constant set. The resulting project data therefore refers to cache entries, not
 * to copies of product data. ConfigureRouter returns a router over the same id-collection type
 * that CreateData takes. That router selects the ids of products described by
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
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.Constructions.CacheControllers;

/// <summary>
/// Provides a cache controller for <see cref="ProjectConstructionBindingsOutsideTreeData"/>.
/// </summary>
[RepositoryDataCacheController]
internal sealed class ConcurrentProjectConstructionBindingsOutsideTreeCacheController :
    IConcurrentRepositoryCacheController<IReadOnlyCollection<RepositoryObjectId>,
        ProjectConstructionBindingsOutsideTreeData>
{
    /// <summary>
    /// Shared concurrent cache of per-product bindings data; CreateData obtains its entries through
    /// this access.
    /// </summary>
    private readonly IConcurrentCacheAccess<ProductConstructionBindingsOutsideTreeData>
        _productBindingsDataCacheAccess;

    public ConcurrentProjectConstructionBindingsOutsideTreeCacheController(
        IConcurrentCacheAccess<ProductConstructionBindingsOutsideTreeData> productBindingsDataCacheAccess)
    {
        Guard.ThrowIf.Argument.IsNull(productBindingsDataCacheAccess);
        _productBindingsDataCacheAccess = productBindingsDataCacheAccess;
    }

    public ProjectConstructionBindingsOutsideTreeData CreateData(IReadOnlyCollection<RepositoryObjectId> data)
    {
        Guard.ThrowIf.Argument.IsNull(data);

        // Presized to the id count; an empty collection yields project data over an empty set.
        var builder = ConstantSet.CreateBuilder<IDataCacheEntry<ProductConstructionBindingsOutsideTreeData>>(
            data.Count);

        foreach (var item in data)
        {
            // Each id becomes an InstanceId key, so an existing product entry is reused and a
            // missing one is added.
            var cacheEntry = _productBindingsDataCacheAccess.GetOrAddDataCacheEntry(new InstanceId(item));
            builder.Add(cacheEntry);
        }

        return new ProjectConstructionBindingsOutsideTreeData(builder.MoveToConstant());
    }

    public IRepositoryDescriptionRouter<IReadOnlyCollection<RepositoryObjectId>> ConfigureRouter(
        IRepositoryDescriptionRouterWithNoneData router)
    {
        Guard.ThrowIf.Argument.IsNull(router);

        // The selection pairs product data in a tuple; Item1 keeps just the collected product ids
        // for the router.
        return router
            .With(selector => selector.SelectProducts<INonConstructionProductDescription>()
                .SelectLightweight(product => product.Id))
            .SelectLightweight(tuple => tuple.Item1);
    }
}
