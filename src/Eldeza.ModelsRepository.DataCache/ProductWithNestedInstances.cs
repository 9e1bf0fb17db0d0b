/*
 * Cache value holding a product's entry with every family, plus entries for its nested instances.
 * The constructor rejects a null product entry and a list that does not report IsValid.
 */
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using Prisarix.Common.Guard.Extensions;

namespace Eldeza.ModelsRepository.DataCache; 

public sealed class ProductWithNestedInstances : IProductWithNestedInstances, IDataWithInnerEntries {
	private readonly IDataCacheEntry<IProductWithEveryFamily> _product;
	
	public ProductWithNestedInstances(ConstantList<IDataCacheEntry<IInstanceWithEveryFamily>> nestedInstances, IDataCacheEntry<IProductWithEveryFamily> product) {
		Guard.ThrowIf.Argument.IsNull(product);
		Guard.ThrowIf.Argument.IsStructNotInitialized(nestedInstances.IsValid, nameof(nestedInstances));
		_product = product;
		NestedInstances = nestedInstances;
	}

	public ConstantList<IDataCacheEntry<IInstanceWithEveryFamily>> NestedInstances { get; }

	/// <summary>
	/// Yields the product entry first, then the nested instances in list order; the explicit type
	/// argument on Prepend lets both fit one sequence.
	/// </summary>
	public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries => NestedInstances.AsEnumerable().Prepend<IDataCacheEntry<object>>(_product);
}
