using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.BasicData.Documentation
{
	/// <summary>
	/// NecessarilyFamily marks this family as one the repository must have.
	/// </summary>
	[PredefinedFamily(Id = "90921453-6D79-477F-98F0-B5B0DF003306", FriendlyCodeName = "StampTemplate")]
	[FacadeComparer(typeof(StampTemplateEqualityComparer))]
	[NecessarilyFamily]
	[FamilyWithLimitedAccessAttribute(FamilyAccessibility.PublicRead)]
	public interface IStampTemplate : ITemplateProduct
	{
		/// <summary>
		/// The marker assignment used to fill this template's marked cells.
		/// </summary>
		[FamilyProperty(PropertyName = "MarkerMap",
						FriendlyCodeName = "StampMarkerMap",
						MonolithTypeName = "StampTemplate",
						EditMode = PropertyEditMode.Margins)]
		StampMarkerAssignment MarkerMap { get; }
	}
}
