using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Constructions.ClientLogic;

/// <summary>
/// Provides the products that have a structure tree, from the cached data of the project.
/// </summary>
public interface IConcurrentConstructionProductsProvider
{
    /// <summary>
    /// Returns the construction products, except the one with the specified id.
    /// </summary>
    List<ConstructionProduct> GetConstructionProductsExcept(ModelId excludedProductId);

    /// <summary>
    /// Returns true if the product with the specified id is a construction product.
    /// </summary>
    bool IsConstructionProduct(ModelId productId);
}
