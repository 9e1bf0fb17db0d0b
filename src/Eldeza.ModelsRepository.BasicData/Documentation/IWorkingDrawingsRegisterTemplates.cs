/*
 * Declares a single-family facade, unlike IStamp and the other facades here that extend
 * IMultipleFamilyFacade. It holds two template references for the working drawings register, one
 * for sheets and one for documents, and both are explicitly marked Editable. Both are plain
 * RepositoryObjectId values with no PropertySerializedType attribute.
 */
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.BasicData.Documentation
{
	[PredefinedFamily("F98C36D4-860B-4877-8EB7-5B7493CCF1E9", "WorkingDrawingsRegisterTemplates")]
	[FacadeComparer(typeof(WorkingDrawingsRegisterTemplatesEqualityComparer))]
	[FamilyWithLimitedAccessAttribute(FamilyAccessibility.NotAppendable)]
	public interface IWorkingDrawingsRegisterTemplates : ISingleFamilyFacade
	{
		[FamilyProperty("SheetsTemplateId", "WorkingDrawingsRegisterSheetsTemplate", "DocumentationRegisterTemplates", PropertyEditMode.Editable)]
		RepositoryObjectId SheetsTemplateId { get; }

		[FamilyProperty("DocumentsTemplateId", "WorkingDrawingsRegisterDocumentsTemplate", "DocumentationRegisterTemplates", PropertyEditMode.Editable)]
		RepositoryObjectId DocumentsTemplateId { get; }
	}
}
