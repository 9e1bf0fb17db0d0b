/*
 * Turns product descriptions that carry connection points into a lookup of product name and
 * connection count, keyed by description Id. ConfigureRouter chooses which descriptions are
 * selected. Its result is typed as the same collection that CreateData takes, so both methods work
 * on one description type.
 */
namespace Eldeza.Bim.CacheControllers
{
    using System.Collections.Generic;
    using System.Linq;
    using Eldeza.Bim.Descriptions;
    using Eldeza.DataCacheControllers;
    using Eldeza.DataCacheControllers.RepositoryDataCacheControllers;
    using Eldeza.DescriptionRouters.DescriptionRouters;
    using Eldeza.Functional;
    using Eldeza.ModelsRepository.DataCache.OldFamilies;
    using Eldeza.ModelsRepository.PredefinedFamilies;

    [RepositoryDataCacheController]
    internal sealed class ConcurrentProductsWithOldConnectionPointsDataCacheController
        : IConcurrentRepositoryCacheController<
            IReadOnlyCollection<IProductWithOldConnectionPointsDescription>,
            IProductsWithOldConnectionPointsData>
    {
        public IProductsWithOldConnectionPointsData CreateData(IReadOnlyCollection<IProductWithOldConnectionPointsDescription> data)
        {
            Guard.ThrowIf.Argument.IsNull(data);

            // Each value keeps only the name text and the number of connections, not the
            // connections themselves. ToDictionary throws if two descriptions share an Id.
            return new ProductsWithOldConnectionPointsData(
                data.ToDictionary(
                    d => d.Id,
                    d => new ProductWithOldConnectionPoints(d.Name.Name, d.Connections.Count)));
        }

        public IRepositoryDescriptionRouter<IReadOnlyCollection<IProductWithOldConnectionPointsDescription>> ConfigureRouter(
            IRepositoryDescriptionRouterWithNoneData router)
        {
            Guard.ThrowIf.Argument.IsNull(router);

            // Descriptions whose Connections collection is empty are dropped here. Item1 keeps
            // only the first element of each selected tuple.
            return router
                .With(
                    selector => selector.SelectProducts<IProductWithOldConnectionPointsDescription>()
                        .Where(
                            data => data.Connections.Any()))
                .SelectLightweight(
                    data => data.Item1);
        }
    }
}
