/*
 * Selects product instances whose product has the same ProductId as the product given to the
 * constructor. The search product is compared by id, so different objects describing the same
 * product also match.
 */
namespace Eldeza.ModelsRepository.Products
{
	public sealed class ProductInstancesOfProductFilter : IProductInstancesFilter
	{
		/// <summary>
		/// Despite its name, this field holds the search product, not an instance.
		/// </summary>
		private readonly IReadOnlyProduct _productInstance;
		public ProductInstancesOfProductFilter(IReadOnlyProduct product, Boolean depthSearch)
		{
			Guard.ThrowIf.Argument.IsNull(product, nameof(product));
			_productInstance = product;
			DepthSearch = depthSearch;
		}

		private bool SelectPredicate(IReadOnlyProductInstance instance)
		{
			// The comparison is by id value, not by object reference.
			return instance.Product.ProductId == _productInstance.ProductId;
		}

		#region Implementation of IProductInstancesFilter
		public Predicate<IReadOnlyProductInstance> Predicate => SelectPredicate;
		public Boolean DepthSearch { get; }

		#endregion
	}
}
