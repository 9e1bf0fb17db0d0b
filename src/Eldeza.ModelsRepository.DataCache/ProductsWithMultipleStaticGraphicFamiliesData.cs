/*
 * Holds the products listed as incorrect, each with its name and product id. They are keyed by
 * repository object id. A null dictionary is refused, and no inner cache entries are exposed.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache;

public sealed class ProductsWithMultipleStaticGraphicFamiliesData : IProductsWithMultipleStaticGraphicFamiliesData {
	
	public ProductsWithMultipleStaticGraphicFamiliesData(IReadOnlyDictionary<RepositoryObjectId, ProductWithMultipleStaticGraphicFamilies> incorrectProducts) {
		Guard.ThrowIf.Argument.IsNull(incorrectProducts);
		IncorrectProducts = incorrectProducts;
	}

	public IReadOnlyDictionary<RepositoryObjectId, ProductWithMultipleStaticGraphicFamilies> IncorrectProducts { get; }
}
