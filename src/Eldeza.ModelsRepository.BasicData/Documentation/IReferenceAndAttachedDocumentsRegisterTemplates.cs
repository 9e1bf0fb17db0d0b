/*
 * Declares a single-family facade that holds one reference to a register template, registered as
 * an Appendable predefined family with its own equality comparer.
 */
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.BasicData.Documentation
{
    /// <summary>
    /// Шаблоны ведомости
    /// </summary>
    [FacadeComparer(typeof(ReferenceAndAttachedDocumentsRegisterTemplatesEqualityComparer))]
    [PredefinedFamily("61A3E649-0937-42F6-9257-0885AF3E8194", "ReferenceAndAttachedDocumentsRegisterTemplates")]
    [FamilyWithLimitedAccess(FamilyAccessibility.Appendable)]
    public interface IReferenceAndAttachedDocumentsRegisterTemplates : ISingleFamilyFacade
    {
        /// <summary>
        /// This is the only property. It is Editable and grouped under
        /// DocumentationRegisterTemplates, a different group from the StampTemplates group used by
        /// IDocumentationSetStampTemplates.
        /// </summary>
        [FamilyProperty("RegisterTemplateId", "ReferenceAndAttachedDocumentsRegisterTemplate", "DocumentationRegisterTemplates", PropertyEditMode.Editable)]
        RepositoryObjectId RegisterTemplateId { get; }
    }
}
