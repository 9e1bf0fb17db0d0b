/*
 * Declares which stamp templates the project documentation uses, as a single predefined family
 * that is Appendable and compared with its own equality comparer. Each of its ten properties is a
 * RepositoryObjectId referring to a template object, grouped under StampTemplates and marked
 * Editable. The interface declares only getters.
 */
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.BasicData.Documentation
{
    /// <summary>
    /// Параметры документации проекта (основной комплект и другие типы)
    /// </summary>
    [FacadeComparer(typeof(DocumentationSetStampTemplatesEqualityComparer))]
    [PredefinedFamily("F4A496B3-516F-4524-9066-067C40D08DDB", "DocumentationSetStampTemplates")]
    [FamilyWithLimitedAccess(FamilyAccessibility.Appendable)]
    public interface IDocumentationSetStampTemplates : ISingleFamilyFacade
    {
        /// <summary>
        /// For every property here, the first attribute argument matches the property name, while
        /// the second is a different name, such as MainSetTitleTemplate without the Id suffix.
        /// </summary>
        [FamilyProperty("MainSetTitleTemplateId", "MainSetTitleTemplate", "StampTemplates", PropertyEditMode.Editable)]
        RepositoryObjectId MainSetTitleTemplateId { get; }

        [FamilyProperty("DocumentTitleTemplateId", "DocumentTitleTemplate", "StampTemplates", PropertyEditMode.Editable)]
        RepositoryObjectId DocumentTitleTemplateId { get; }

        /// <summary>
        /// Form3, Form5 and Form6 are separate properties. Each of their second attribute arguments
        /// adds TitleBlock before the form name.
        /// </summary>
        [FamilyProperty("Form3TemplateId", "TitleBlockForm3Template", "StampTemplates", PropertyEditMode.Editable)]
        RepositoryObjectId Form3TemplateId { get; }

        [FamilyProperty("Form5TemplateId", "TitleBlockForm5Template", "StampTemplates", PropertyEditMode.Editable)]
        RepositoryObjectId Form5TemplateId { get; }

        [FamilyProperty("Form6TemplateId", "TitleBlockForm6Template", "StampTemplates", PropertyEditMode.Editable)]
        RepositoryObjectId Form6TemplateId { get; }

        [FamilyProperty("InventoryTemplateId", "InventoryStampTemplate", "StampTemplates", PropertyEditMode.Editable)]
        RepositoryObjectId InventoryTemplateId { get; }

        /// <summary>
        /// The three approval templates are separate properties rather than a collection, so each
        /// is set on its own.
        /// </summary>
        [FamilyProperty("ApprovalTemplateId", "ApprovalStampTemplate", "StampTemplates", PropertyEditMode.Editable)]
        RepositoryObjectId ApprovalTemplateId { get; }

        [FamilyProperty("SecondApprovalTemplateId", "SecondApprovalStampTemplate", "StampTemplates", PropertyEditMode.Editable)]
        RepositoryObjectId SecondApprovalTemplateId { get; }

        [FamilyProperty("ThirdApprovalTemplateId", "ThirdApprovalStampTemplate", "StampTemplates", PropertyEditMode.Editable)]
        RepositoryObjectId ThirdApprovalTemplateId { get; }

        [FamilyProperty("PageNumberingTemplateId", "PageNumberingStampTemplate", "StampTemplates", PropertyEditMode.Editable)]
        RepositoryObjectId PageNumberingTemplateId { get; }
    }
}
