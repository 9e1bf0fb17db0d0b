using Eldeza.DescriptionRouters.DescriptionRouters;

namespace Eldeza.Ventilation.RouterProviders;

/// <summary>
/// Provides the router of each product's ventilation system structure (its connection trees and the elements' areas).
/// </summary>
public interface IConnectionTreeProductRouterProvider : IRouterProvider<IProductDescriptionRouter<ProductVentilationSystemStructure>>
{
}
