/*
 * Declares the stamp template family, a template product marked NecessarilyFamily and
 * NotAppendable. Its only own property is a marker map of type StampMarkerAssignment, explicitly
 * marked Editable.
 */
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.BasicData.Documentation
{
	[PredefinedFamily("90921453-6D79-477F-98F0-B5B0DF003306", "StampTemplate")]
	[FacadeComparer(typeof(StampTemplateEqualityComparer))]
	[NecessarilyFamily]
	[FamilyWithLimitedAccessAttribute(FamilyAccessibility.NotAppendable)]
	public interface IStampTemplate : ITemplateProduct
	{
		[FamilyProperty("MarkerMap", "StampMarkerMap", "StampTemplate", PropertyEditMode.Editable)]
		StampMarkerAssignment MarkerMap { get; }
	}
}
