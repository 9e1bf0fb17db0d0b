using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;
using Guard;

namespace Eldeza.ModelsRepository.DataCache.Constructions;

/// <summary>
/// Lookups in the construction mappings of a project.
/// </summary>
public static class ProjectConstructionMappingsDataExtensions
{
    /// <summary>
    /// Tries to get the loaded construction mappings of the product.
    /// </summary>
    public static bool TryGetProductMappings(
        this ProjectConstructionMappingsData projectMappings,
        ProductId productId,
        [NotNullWhen(true)] out ProductConstructionMappingsData? productMappings)
    {
        Guard.ThrowIf.Argument.IsNull(projectMappings);

        foreach (var (id, mappings) in projectMappings.ProductMappings)
        {
            if (id == productId)
            {
                productMappings = mappings;
                return true;
            }
        }

        productMappings = null;
        return false;
    }
}
