/*
 * Turns a product's connection tree into a list of its bad roots, each with the instance id, name,
 * translation and converted tree status. ConfigureRouter reuses the product router from
 * IConnectionTreeProductRouterProvider. It narrows each product system structure to its tree
 * structure, which CreateData then reads.
 */
using Eldeza.ConnectionTree;
using Eldeza.DataCacheControllers.ProductDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.Localization;
using Eldeza.ModelsRepository.DataCache.VentilationErrors;
using Eldeza.Ventilation.RouterProviders;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Ventilation.CacheControllers;

[ProductDataCacheController]
sealed class ConcurrentProductBadRootsCacheController :
    IConcurrentProductCacheController<ConnectionTreeStructure, IProductVentilationConnectionBadRootData>
{
    private readonly IConcurrentLocalizeConverter<BuildingTreeStatus> _treeStatusConverter;

    public ConcurrentProductBadRootsCacheController(IConcurrentLocalizeConverter<BuildingTreeStatus> treeStatusConverter)
    {
        Guard.ThrowIf.Argument.IsNull(treeStatusConverter, nameof(treeStatusConverter));

        _treeStatusConverter = treeStatusConverter;
    }

    #region IConcurrentProductCacheController<ConnectionTreeStructure,IProductVentilationConnectionBadRootData> Members

    public IProductVentilationConnectionBadRootData CreateData(ConnectionTreeStructure data)
    {
        Guard.ThrowIf.Argument.IsNull(data, nameof(data));

        // The builder is sized to the bad-root count up front. An empty BadRoots skips the loop
        // and yields an empty list.
        var roots = ConstantList.CreateBuilder<ProductInstanceVentilationConnectionBadRootData>(data.BadRoots.Count);
        foreach (var b in data.BadRoots)
        {
            // Status goes through the injected localize converter, so the stored value is its
            // converted form rather than the raw BuildingTreeStatus.
            var bd = new ProductInstanceVentilationConnectionBadRootData(b.Item.InstanceId,
                                                                         b.Name,
                                                                         b.Transformation.Translation,
                                                                         _treeStatusConverter.Convert(b.Status));
            roots.Add(bd);
        }

        // MoveToConstant hands the collected items over to the constant list, so the builder
        // should not be used after this call.
        return new ProductVentilationConnectionBadRootData(roots.MoveToConstant());
    }

    public IProductDescriptionRouter<ConnectionTreeStructure> ConfigureRouter(
        IRepositoryDescriptionRouterWithNoneData router)
    {
        Guard.ThrowIf.Argument.IsNull(router, nameof(router));

        return router.From<IConnectionTreeProductRouterProvider, IProductDescriptionRouter<ProductVentilationSystemStructure>>()
                     .SelectLightweight(static data => data.SystemStructure.TreeStructure);
    }

    #endregion
}
