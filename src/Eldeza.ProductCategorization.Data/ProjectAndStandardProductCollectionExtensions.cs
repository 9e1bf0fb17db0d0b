using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;

namespace Eldeza.ProductCategorization.Data;

/// <summary>
/// Lookups in a <see cref="ProjectAndStandardProductCollection" />.
/// </summary>
public static class ProjectAndStandardProductCollectionExtensions
{
    /// <summary>
    /// Finds the product with the given id among those the collection offers (excluded products are not in it).
    /// </summary>
    public static bool TryGetEnabled(this ProjectAndStandardProductCollection products, ModelObjectId id,
        [NotNullWhen(true)] out CategorizedProduct? product)
    {
        ThrowIf.Argument.IsNull(products);

        product = products.FirstOrDefault(item => item.RepositoryObjectId.Id.Equals(id));
        return product != null;
    }
}
