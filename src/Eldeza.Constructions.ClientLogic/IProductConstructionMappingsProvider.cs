using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataCache.Constructions;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Constructions.ClientLogic;

/// <summary>
/// Provides the construction mappings of the project and its products, from the cached data.
/// </summary>
public interface IProductConstructionMappingsProvider
{
    /// <summary>
    /// Returns true if the product has a root construction.
    /// </summary>
    bool HasRootConstruction(ProductId productId);

    /// <summary>
    /// Tries to find the construction mappings of the product.
    /// </summary>
    bool TryFindProductMappings(ProductId productId, [NotNullWhen(true)] out ProductConstructionMappingsData? productMappings);

    /// <summary>
    /// Tries to find the construction mappings of the project.
    /// </summary>
    bool TryFindProjectMappings([NotNullWhen(true)] out ProjectConstructionMappingsData? projectMappings);
}
