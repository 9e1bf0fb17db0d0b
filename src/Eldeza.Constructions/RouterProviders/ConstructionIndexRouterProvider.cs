/*
 * Builds the product router that indexes constructions. For every non-construction product, it
 * selects the product's named instances with their placements and the product's construction
 * instances. It then turns each product into a ProductWithConstructionIndex holding the product's
 * id, its name and the index that ConstructionIndex.Create builds from those two collections.
 */
using Eldeza.Constructions.Descriptions;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DescriptionRouters.DescriptionRouters;

namespace Eldeza.Constructions.RouterProviders;

/// <summary>
/// Indexes each non-construction product's constructions from its instances' descriptions: the named instances with their placements,
/// and the instances that are constructions.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
public sealed class ConstructionIndexRouterProvider : IConstructionIndexRouterProvider
{
    public IProductDescriptionRouter<ProductWithConstructionIndex> Provide(IRepositoryDescriptionRouterWithNoneData router)
    {
        Guard.ThrowIf.Argument.IsNull(router, nameof(router));

        return router
            .ForProducts<INonConstructionProductDescription>()
            .With(selector => selector.SelectInstances<INamedInstanceWithTransformationDescription>())
            .With(selector => selector.SelectInstances<IConstructionInstanceDescription>())
            .Select(static data =>
            {
                // Each With wraps the data so far, so the last selection comes out first: the
                // constructions, then the instances, then a discarded element and the product.
                var (constructions, (instances, (_, product))) = data;
                return new ProductWithConstructionIndex(product.Id, product.ProductName.Name,
                    ConstructionIndex.Create(instances, constructions));
            });
    }
}
