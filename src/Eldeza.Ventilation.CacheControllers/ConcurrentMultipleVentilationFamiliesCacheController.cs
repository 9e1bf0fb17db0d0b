/*
 * Collects the products that have more than one ventilation equipment entry, and reports each one
 * by name with the predefined family names of its equipment. ConfigureRouter keeps only products
 * with over one equipment and passes the collection on. CreateData keys each product by Id and
 * converts it through ConvertData, which looks up family names in the injected family facade
 * schema.
 */
using Eldeza.DataCacheControllers.RepositoryDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataCache.VentilationErrors;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.Ventilation.Descriptions;

namespace Eldeza.Ventilation.CacheControllers;

[RepositoryDataCacheController]
sealed class ConcurrentMultipleVentilationFamiliesCacheController :
    IConcurrentRepositoryCacheController<IReadOnlyCollection<IProductWithVentilationEquipments>,
        IProductsWithMultipleVentilationFamiliesData>
{
    private readonly IConcurrentFamilyFacadeSchema _familyFacadeSchema;

    public ConcurrentMultipleVentilationFamiliesCacheController(IConcurrentFamilyFacadeSchema familyFacadeSchema)
    {
        Guard.ThrowIf.Argument.IsNull(familyFacadeSchema, nameof(familyFacadeSchema));

        _familyFacadeSchema = familyFacadeSchema;
    }

    #region IConcurrentRepositoryCacheController<IReadOnlyCollection<IProductWithVentilationEquipments>,IProductsWithMultipleVentilationFamiliesData> Members

    public IProductsWithMultipleVentilationFamiliesData CreateData(IReadOnlyCollection<IProductWithVentilationEquipments> data)
    {
        Guard.ThrowIf.Argument.IsNull(data, nameof(data));

        // ToDictionary throws if two products share an Id, so the routed collection must hold each
        // product only once.
        return new ProductsWithMultipleVentilationFamiliesData(
            data.ToDictionary(d => d.Id, ConvertData));
    }

    public IRepositoryDescriptionRouter<IReadOnlyCollection<IProductWithVentilationEquipments>> ConfigureRouter(
        IRepositoryDescriptionRouterWithNoneData router)
    {
        Guard.ThrowIf.Argument.IsNull(router, nameof(router));

        return router.With<IProductWithVentilationEquipments>(
                         static selector =>
                             selector.SelectProducts<IProductWithVentilationEquipments>()
                                     .WhereLightWeight(static p => p.VentilationEquipments.Count > 1))
                     .SelectLightweight(static data => data.Item1);
    }

    #endregion

    /// <summary>
    /// Gives one name per equipment, in equipment order, and does not remove repeats. For example,
    /// three equipments where two share a family give a list of three names, one of them repeated.
    /// </summary>
    private ProductWithMultipleVentilationFamilies ConvertData(IProductWithVentilationEquipments productData)
        => new(productData.Name.Name,
               productData.VentilationEquipments.Select(e => _familyFacadeSchema
                                                             .GetPredefinedFamilyDescription(e
                                                                 .GetPredefinedFamilyFacadeType()).Name)
                          .ToList());
}
