using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.BasicData.Documentation
{
	/// <summary>
	/// Single facade: one pair of register templates applies to the whole model.
	/// </summary>
	[PredefinedFamily(Id = "F98C36D4-860B-4877-8EB7-5B7493CCF1E9", FriendlyCodeName = "WorkingDrawingsRegisterTemplates")]
	[FacadeComparer(typeof(WorkingDrawingsRegisterTemplatesEqualityComparer))]
	[FamilyWithLimitedAccessAttribute(FamilyAccessibility.PublicRead)]
	public interface IWorkingDrawingsRegisterTemplates : ISingleFamilyFacade
	{
		/// <summary>
		/// Template for the register part listing sheets.
		/// </summary>
		[FamilyProperty(PropertyName = "SheetsTemplateId",
						FriendlyCodeName = "WorkingDrawingsRegisterSheetsTemplate",
						MonolithTypeName = "DocumentationRegisterTemplates",
						EditMode = PropertyEditMode.Margins)]
		RepositoryObjectId SheetsTemplateId { get; }

		/// <summary>
		/// Template for the register part listing documents, set apart from the sheets template.
		/// </summary>
		[FamilyProperty(PropertyName = "DocumentsTemplateId",
						FriendlyCodeName = "WorkingDrawingsRegisterDocumentsTemplate",
						MonolithTypeName = "DocumentationRegisterTemplates",
						EditMode = PropertyEditMode.Margins)]
		RepositoryObjectId DocumentsTemplateId { get; }
	}
}
