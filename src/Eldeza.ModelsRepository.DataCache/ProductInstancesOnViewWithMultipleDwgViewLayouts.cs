/*
 * Two-level lookup of product instances that have several DWG view layouts: the outer dictionary
 * is keyed by view id, and the inner one by product instance id, giving that instance's layout
 * data. The constructor rejects an outer dictionary that does not report IsValid, and it does not
 * check the inner ones.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Common.Guard;
using Prisarix.Common.Guard.Extensions;

namespace Eldeza.ModelsRepository.DataCache;

public sealed class ProductInstancesOnViewWithMultipleDwgViewLayouts {
	public ProductInstancesOnViewWithMultipleDwgViewLayouts(ConstantDictionary<ViewId, ConstantDictionary<ProductInstanceId, ProductInstanceWithMultipleDwgViewLayoutsData>> productInstancesWithMultipleDwgViewLayouts) {
		Guard.ThrowIf.Argument.IsStructNotInitialized(productInstancesWithMultipleDwgViewLayouts.IsValid, nameof(productInstancesWithMultipleDwgViewLayouts));
		ProductInstancesWithMultipleDwgViewLayouts = productInstancesWithMultipleDwgViewLayouts;
	}

	public ConstantDictionary<ViewId, ConstantDictionary<ProductInstanceId, ProductInstanceWithMultipleDwgViewLayoutsData>> ProductInstancesWithMultipleDwgViewLayouts { get; }
}
