using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.ServerUtils.ImportToProject;

/// <summary>
/// Names the products that must be imported into a project together with a given product.
/// </summary>
public interface IConcurrentImportCompanionProductsProvider
{
    /// <summary>
    /// The companion products of <paramref name="product"/>; empty when it has none.
    /// </summary>
    IReadOnlyCollection<ProductId> GetCompanionProducts(IRepositoryReadAccess readAccess, IReadOnlyProduct product);
}
