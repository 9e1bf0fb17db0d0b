/*
 * Contract for product data, taken either from the product object, with no read access, or from a
 * model id through a repository read access.
 */
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Collaboration.Merge.Data.Providers.Product;

public interface IConcurrentProductDataProvider
{
	IProductData GetData(IReadOnlyProduct product);

	IProductData GetData(ModelId productId, IRepositoryReadAccess readAccess);
}
