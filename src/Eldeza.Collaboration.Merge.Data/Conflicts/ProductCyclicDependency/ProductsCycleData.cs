/*
 * Bundles a cycle with the data it refers to: product data keyed by model id, and each product's
 * instance list keyed by product id.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Collaboration.Merge.Data.Objects;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.ProductCyclicDependency;

public readonly record struct ProductsCycleData(
	ProductsCycleNotClosed Cycle,
	ConstantDictionary<ModelId, IProductData> Products,
	ConstantDictionary<ModelId, ConstantList<IProductInstanceData>> InstancesByProduct
);
