using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.ServerUtils.ImportToProject;

/// <summary>
/// Joins the companion products every <see cref="IConcurrentImportCompanionProductsProvider"/> names for a product.
/// </summary>
public interface IConcurrentImportCompanionProductsAggregator
{
    /// <summary>
    /// The companion products of <paramref name="product"/> from all providers, in provider order.
    /// </summary>
    IEnumerable<ProductId> GetCompanionProducts(IRepositoryReadAccess readAccess, IReadOnlyProduct product);
}
