using Eldeza.DescriptionRouters.DescriptionRouters;

namespace Eldeza.Constructions.RouterProviders;

/// <summary>
/// Gives, for every product, its constructions indexed (<see cref="ProductWithConstructionIndex"/>).
/// </summary>
public interface IConstructionIndexRouterProvider : IRouterProvider<IProductDescriptionRouter<ProductWithConstructionIndex>>
{
}
