/*
 * Selects product instances that contain families matching a given family description. The
 * description is stored once, and every predicate call tests an instance against it with
 * ContainsFamilies. DepthSearch is passed through unchanged.
 */
using Eldeza.ModelsRepository.Families;

namespace Eldeza.ModelsRepository.Products
{
	public sealed class ProductInstancesOfFamilyFilter : IProductInstancesFilter
	{
		private readonly IFamilyDescription _repositoryFamilyDescription;
		public ProductInstancesOfFamilyFilter(IFamilyDescription repositoryFamilyDescription, Boolean depthSearch)
		{
			// The description is checked once here, so SelectPredicate can use it without a check.
			Guard.ThrowIf.Argument.IsNull(repositoryFamilyDescription, nameof(repositoryFamilyDescription));
			_repositoryFamilyDescription = repositoryFamilyDescription;
			DepthSearch = depthSearch;
		}

		private bool SelectPredicate(IReadOnlyProductInstance instance)
		{
			return instance.ContainsFamilies(_repositoryFamilyDescription);
		}

		#region Implementation of IProductInstancesFilter
		/// <summary>
		/// Each read returns a new delegate bound to this filter's stored description.
		/// </summary>
		public Predicate<IReadOnlyProductInstance> Predicate => SelectPredicate;
		public Boolean DepthSearch { get; }

		#endregion
	}
}
