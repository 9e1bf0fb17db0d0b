/*
 * Turns product descriptions that carry meshes into a lookup of product name and mesh count, keyed
 * by description Id. ConfigureRouter chooses which descriptions are selected, and its result has
 * the same collection type that CreateData takes.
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
    internal sealed class ConcurrentProductsWithOldMeshesDataCacheController
        : IConcurrentRepositoryCacheController<
            IReadOnlyCollection<IProductWithOldMeshesDescription>,
            IProductsWithOldMeshesData>
    {
        public IProductsWithOldMeshesData CreateData(IReadOnlyCollection<IProductWithOldMeshesDescription> data)
        {
            Guard.ThrowIf.Argument.IsNull(data);

            // Each value stores only the name text and how many meshes the description lists. The
            // meshes themselves are not kept. A repeated Id makes ToDictionary throw.
            return new ProductsWithOldMeshesData(
                data.ToDictionary(
                    d => d.Id,
                    d => new ProductWithOldMeshes(d.Name.Name, d.Meshes.Count)));
        }

        public IRepositoryDescriptionRouter<IReadOnlyCollection<IProductWithOldMeshesDescription>> ConfigureRouter(
            IRepositoryDescriptionRouterWithNoneData router)
        {
            Guard.ThrowIf.Argument.IsNull(router);

            // Descriptions with an empty Meshes collection are filtered out. SelectLightweight
            // then keeps only the first tuple element, the description collection.
            return router
                .With(
                    selector => selector.SelectProducts<IProductWithOldMeshesDescription>()
                        .Where(
                            data => data.Meshes.Any()))
                .SelectLightweight(
                    data => data.Item1);
        }
    }
}
