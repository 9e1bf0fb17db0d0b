/*
 * Maps product descriptions to their one equipment family, keyed by description Id, in a constant
 * dictionary. ConfigureRouter selects only descriptions that list exactly one equipment family.
 * Its result has the collection type CreateData accepts. That filter is what lets CreateData take
 * that family with Single.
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
    using Eldeza.ModelsRepository.DataCache.Equipment;
    using Eldeza.ModelsRepository.PredefinedFamilies;
    using Prisarix.Collections.WriteProtected.Constant.Dictionary;

    [RepositoryDataCacheController]
    internal sealed class ConcurrentProductsWithSingleEquipmentFamilyDataCacheController
        : IConcurrentRepositoryCacheController<
            IReadOnlyCollection<IProductWithEquipmentFamiliesDescription>,
            IProductsWithSingleEquipmentFamilyData>
    {
        public IProductsWithSingleEquipmentFamilyData CreateData(IReadOnlyCollection<IProductWithEquipmentFamiliesDescription> data)
        {
            Guard.ThrowIf.Argument.IsNull(data);

            // Single throws unless EquipmentFamilies holds exactly one item. For example, a
            // description listing two families would fail here, and the router below excludes such
            // descriptions.
            return new ProductsWithSingleEquipmentFamilyData(
                data.ToConstantDictionary(
                    description => description.Id,
                    description => description.EquipmentFamilies.Single()));
        }

        public IRepositoryDescriptionRouter<IReadOnlyCollection<IProductWithEquipmentFamiliesDescription>> ConfigureRouter(
            IRepositoryDescriptionRouterWithNoneData router)
        {
            Guard.ThrowIf.Argument.IsNull(router);

            // Only descriptions with a family count of exactly 1 pass the filter, so zero or two
            // families are both excluded. Item1 then keeps the first element of each selected
            // tuple.
            return router
                .With(
                    selector => selector.SelectProducts<IProductWithEquipmentFamiliesDescription>()
                        .WhereLightWeight(
                            description =>
                                description.EquipmentFamilies.Count == 1))
                .SelectLightweight(
                    data => data.Item1);
        }
    }
}
