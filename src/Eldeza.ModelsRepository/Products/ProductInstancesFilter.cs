/*
 * Holds a caller-supplied predicate over read-only product instances, together with the
 * depth-search flag, for use with SelectProductInstances.
 */
namespace Eldeza.ModelsRepository.Products
{
	public sealed class ProductInstancesFilter : IProductInstancesFilter
	{
		public ProductInstancesFilter(Predicate<IReadOnlyProductInstance> selectFilter, Boolean depthSearch)
		{
			// A null predicate is rejected here, so Predicate is never null.
			Guard.ThrowIf.Argument.IsNull(selectFilter, nameof(selectFilter));
			Predicate = selectFilter;
			DepthSearch = depthSearch;
		}
		#region Implementation of IProductInstancesFilter
		public Predicate<IReadOnlyProductInstance> Predicate { get; }
		public Boolean DepthSearch { get; }
		#endregion
	}
}
