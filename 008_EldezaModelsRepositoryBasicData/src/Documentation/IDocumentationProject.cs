using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using static Eldeza.ModelsRepository.PredefinedFamilies.FamilyAccessibility;
using static Eldeza.ModelsRepository.PredefinedFamilies.Enums.PropertyEditMode;
using static Eldeza.ModelsRepository.PredefinedFamilies.LockState;

namespace Eldeza.ModelsRepository.BasicData.Documentation
{
    /// <summary>
    /// Interface for working with the <c>DocumentationProject</c> family - "Drafting project".
    /// </summary>
    [PredefinedFamily("1ED616C8-1D7B-4A3C-AA14-32857E7D2337", nameof(DocumentationProject))]
    [NecessarilyFamily]
    [FamilyWithLimitedAccess(FamilyAccessibility.Appendable)]
    [FacadeComparer(typeof(DocumentationProjectEqualityComparer))]
    public interface IDocumentationProject : INonModelProduct, IHiddenProduct, IDwgViewIsForbidden, ISingleFamilyFacade
    {
        /// <summary>
        /// Project code
        /// </summary>
        [FamilyProperty(
            name: nameof(Code),
            property: nameof(FamilyElementPresentationTexts.ProjectCode),
            family: nameof(DocumentationProject),
            editMode: TitleMainReadOnly | Editable
        )]
        string Code { get; }
        
        /// <summary>
        /// Organization name
        /// </summary>
        [FamilyProperty(
            name: nameof(EnterpriseName),
            property: nameof(FamilyElementPresentationTexts.ProjectEnterpriseName),
            family: nameof(DocumentationProject),
            editMode: TitleMainReadOnly | Editable
        )]
        string EnterpriseName { get; }
        
        /// <summary>
        /// Building name
        /// </summary>
        [FamilyProperty(
            name: nameof(BuildingName),
            property: nameof(FamilyElementPresentationTexts.ProjectBuildingName),
            family: nameof(DocumentationProject),
            editMode: TitleMainReadOnly | Editable
        )]
        string BuildingName { get; }

        /// <summary>
        /// Part of the project
        /// </summary>
        [FamilyProperty(
            name: nameof(Stage),
            property: nameof(FamilyElementPresentationTexts.ProjectStage),
            family: nameof(DocumentationProject),
            editMode: TitleMainReadOnly | Editable
        )]
        string Stage { get; }

        /// <summary>
        /// Organization – the developer of the working documentation
        /// </summary>
        [FamilyProperty(
            name: nameof(DeveloperOrganization),
            property: nameof(FamilyElementPresentationTexts.ProjectDeveloperOrganization),
            family: nameof(DocumentationProject),
            editMode: TitleMainReadOnly | Editable
        )]
        string DeveloperOrganization { get; }

        /// <summary>
        /// The customer’s organization
        /// </summary>
        [FamilyProperty(
            name: nameof(Customer),
            property: nameof(FamilyElementPresentationTexts.ProjectCustomer),
            family: nameof(DocumentationProject),
            editMode: TitleMainReadOnly | Editable
        )]
        string Customer { get; }
    }
}
