/*
 * Holds IFC mapping profile data for products as plain values, not cache entries.
 * InnerCacheEntries therefore yields an empty array, so no nested entries are reported. The
 * constructor refuses a list that does not report IsValid.
 */
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using Prisarix.Common.Guard.Extensions;

namespace Eldeza.ModelsRepository.DataCache; 

public sealed class ProductsWithIfcMappingProfileData : IProductsWithIfcMappingProfileData, IDataWithInnerEntries {
	public ProductsWithIfcMappingProfileData(ConstantList<IfcMappingProfileProductData> products) {
		Guard.ThrowIf.Argument.IsStructNotInitialized(products.IsValid, nameof(products));
		Products = products;
	}

	public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries => Array.Empty<IDataCacheEntry<object>>();
	
	public ConstantList<IfcMappingProfileProductData> Products { get; }
}
