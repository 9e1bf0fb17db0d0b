/*
 * For each non-construction product that has instances bound outside the construction tree,
 * collects the ids of those instances. ConfigureRouter selects those instances for each product
 * and drops products with none, then pairs the product description with the instance list.
 * CreateData copies the instance ids into a constant set and stores it with the product id and
 * product name.
 */
using Eldeza.Constructions.Descriptions;
using Eldeza.DataCacheControllers.ProductDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataCache.Constructions;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Constructions.CacheControllers
{
    [ProductDataCacheController]
    sealed class ConcurrentProductConstructionBindingsOutsideTreeCacheController
        : IConcurrentProductCacheController<ProductWithBoundOutsideTreeObjects, ProductConstructionBindingsOutsideTreeData>
    {
        public ProductConstructionBindingsOutsideTreeData CreateData(ProductWithBoundOutsideTreeObjects data)
        {
            // The product and the instance list are checked one by one, since both are read below.
            Guard.ThrowIf.Argument.IsNull(data.Product, nameof(data.Product));
            Guard.ThrowIf.Argument.IsNull(data.BoundOutsideTreeObjects, nameof(data.BoundOutsideTreeObjects));

            // The builder is sized to the instance count, so it needs no resizing while the ids
            // are added.
            var boundOutsideTreeIds = Prisarix.Collections.WriteProtected.Constant.Set.ConstantSet.CreateBuilder<ProductInstanceId>(data.BoundOutsideTreeObjects.Count);
            foreach (var instance in data.BoundOutsideTreeObjects)
            {
                boundOutsideTreeIds.Add(instance.Id);
            }

            return new ProductConstructionBindingsOutsideTreeData(
                new ProductId(data.Product.Id),
                data.Product.ProductName.Name,
                boundOutsideTreeIds.MoveToConstant());
        }

        public IProductDescriptionRouter<ProductWithBoundOutsideTreeObjects> ConfigureRouter(
            IRepositoryDescriptionRouterWithNoneData router)
        {
            Guard.ThrowIf.Argument.IsNull(router, nameof(router));

            return router
                .ForProducts<INonConstructionProductDescription>()
                .With(product => product.SelectInstances<IBoundOutsideTreeInstanceDescription>())
                .WhereLightweight(data => data.Item1.Count > 0)
                .SelectLightweight(data => new ProductWithBoundOutsideTreeObjects(data.Item2.Item2, data.Item1));
        }
    }
}
