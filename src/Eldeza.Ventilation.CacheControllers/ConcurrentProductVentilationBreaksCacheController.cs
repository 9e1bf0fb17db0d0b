/*
 * Lists the ventilation system breaks in a product's connection tree, each with the break name,
 * the product name and the break position. ConfigureRouter returns the product router from
 * IConnectionTreeProductRouterProvider unchanged. CreateData therefore receives the whole product
 * system structure and can read both the product's checks and its tree.
 */
using Eldeza.ConnectionTree;
using Eldeza.DataCacheControllers.ProductDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.DataCache.VentilationErrors;
using Eldeza.Ventilation.RouterProviders;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Ventilation.CacheControllers;

[ProductDataCacheController]
sealed class ConcurrentProductVentilationBreaksCacheController :
    IConcurrentProductCacheController<ProductVentilationSystemStructure, IProductVentilationSystemBreaksData>
{
    #region IConcurrentProductCacheController<ProductVentilationSystemStructure,IProductVentilationSystemBreaksData> Members

    public IProductVentilationSystemBreaksData CreateData(ProductVentilationSystemStructure data)
    {
        // Products with no Checks, or with the break check turned off, get the shared Empty value.
        // In that case no breaks are reported even if the tree holds some.
        if (data.Product.Checks is null || !data.Product.Checks.CheckVentilationSystemBreak)
        {
            return ProductVentilationSystemBreaksData.Empty;
        }

        return new ProductVentilationSystemBreaksData(
            data.SystemStructure.TreeStructure.SystemBreaks
                .ToConstantList(b => new VentilationSystemBreakData(b.Name,
                                                                    data.Product.Name.Name,
                                                                    b.BreakPosition)));
    }

    public IProductDescriptionRouter<ProductVentilationSystemStructure> ConfigureRouter(
        IRepositoryDescriptionRouterWithNoneData router)
    {
        Guard.ThrowIf.Argument.IsNull(router, nameof(router));

        return router.From<IConnectionTreeProductRouterProvider, IProductDescriptionRouter<ProductVentilationSystemStructure>>();
    }

    #endregion
}
