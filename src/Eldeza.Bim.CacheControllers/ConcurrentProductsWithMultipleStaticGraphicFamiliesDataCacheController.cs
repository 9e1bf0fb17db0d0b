/*
 * Collects products declared with IProductWithStaticGraphicDescription that have more than one
 * mesh, mapping each product Id to a ProductWithMultipleStaticGraphicFamilies that holds the
 * product's name and ProductId. ConfigureRouter applies the mesh filter, and CreateData builds the
 * dictionary from whatever collection it receives.
 */
using Eldeza.DataCacheControllers.RepositoryDataCacheControllers;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using System.Collections.Generic;
using System.Linq;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Prisarix.Guard;
using Eldeza.Bim.Descriptions;

namespace Eldeza.Bim.CacheControllers;

[RepositoryDataCacheController]
internal sealed class ConcurrentProductsWithMultipleStaticGraphicFamiliesDataCacheController
    : IConcurrentRepositoryCacheController
    <
        IReadOnlyCollection<IProductWithStaticGraphicDescription>,
        IProductsWithMultipleStaticGraphicFamiliesData
    >
{
    public IProductsWithMultipleStaticGraphicFamiliesData CreateData(
        IReadOnlyCollection<IProductWithStaticGraphicDescription> data)
    {
        Guard.ThrowIf.Argument.IsNull(data);

        return new ProductsWithMultipleStaticGraphicFamiliesData(
            data.ToDictionary(
                d => d.Id,
                d => new ProductWithMultipleStaticGraphicFamilies(
                    d.Name.Name, new ProductId(d.Id))));
    }

    public IRepositoryDescriptionRouter
    <
        IReadOnlyCollection<IProductWithStaticGraphicDescription>
    > ConfigureRouter(
        IRepositoryDescriptionRouterWithNoneData router)
    {
        Guard.ThrowIf.Argument.IsNull(router);

        return router
            .With(selector =>
                selector
                    .SelectProducts<IProductWithStaticGraphicDescription>()
                    .WhereLightWeight(p => p.Meshes.Count > 1))
            .SelectLightweight(data => data.Item1);
    }
}
