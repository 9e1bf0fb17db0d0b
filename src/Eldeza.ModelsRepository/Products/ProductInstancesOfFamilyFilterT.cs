/*
 * Selects product instances that contain predefined family facade T. It holds no state apart from
 * the DepthSearch flag, so T alone decides which instances match.
 */
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.Products
{
	public sealed class ProductInstancesOfFamilyFilterT<T> : IProductInstancesFilter where T : class, IPredefinedFamilyFacade
	{
		public ProductInstancesOfFamilyFilterT(Boolean depthSearch)
		{
			DepthSearch = depthSearch;
		}

		/// <summary>
		/// Static because the predicate uses only T, so filters with the same T select the same
		/// instances.
		/// </summary>
		private static bool SelectPredicate(IReadOnlyProductInstance instance)
		{
			return instance.ContainsPredefinedFamilies<T>();
		}

		#region Implementation of IProductInstancesFilter
		public Predicate<IReadOnlyProductInstance> Predicate => SelectPredicate;
		public Boolean DepthSearch { get; }

		#endregion
	}
}
