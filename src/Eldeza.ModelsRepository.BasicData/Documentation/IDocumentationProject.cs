using FamilyElementPresentationTexts = Eldeza.ModelsRepository.BasicData.Resources.Strings;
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
    [PredefinedFamily("1ED616C8-1D7B-4A3C-AA14-32857E7D2337", nameof(FamilyElementPresentationTexts.DocumentationProject))]
    [NecessarilyFamily]
    [FamilyWithLimitedAccess(FamilyAccessibility.Appendable)]
    [FacadeComparer(typeof(DocumentationProjectEqualityComparer))]
    public interface IDocumentationProject : INonModelProduct, IHiddenProduct, IDwgViewIsForbidden, ISingleFamilyFacade
    {
        /// <summary>
        /// Project code
        /// </summary>
        [FamilyProperty(
            nameof(Code),
            nameof(FamilyElementPresentationTexts.ProjectCode),
            nameof(FamilyElementPresentationTexts.DocumentationProject),
            editMode: Editable
        )]
        string Code { get; }
        
        /// <summary>
        /// Organization name
        /// </summary>
        [FamilyProperty(
            nameof(EnterpriseName),
            nameof(FamilyElementPresentationTexts.ProjectEnterpriseName),
            nameof(FamilyElementPresentationTexts.DocumentationProject),
            editMode: Editable
        )]
        string EnterpriseName { get; }
        
        /// <summary>
        /// Building name
        /// </summary>
        [FamilyProperty(
            nameof(BuildingName),
            nameof(FamilyElementPresentationTexts.ProjectBuildingName),
            nameof(FamilyElementPresentationTexts.DocumentationProject),
            editMode: Editable
        )]
        string BuildingName { get; }

        /// <summary>
        /// Part of the project
        /// </summary>
        [FamilyProperty(
            nameof(Stage),
            nameof(FamilyElementPresentationTexts.ProjectStage),
            nameof(FamilyElementPresentationTexts.DocumentationProject),
            editMode: Editable
        )]
        string Stage { get; }

        /// <summary>
        /// Organization – the developer of the working documentation
        /// </summary>
        [FamilyProperty(
            nameof(DeveloperOrganization),
            nameof(FamilyElementPresentationTexts.ProjectDeveloperOrganization),
            nameof(FamilyElementPresentationTexts.DocumentationProject),
            editMode: Editable
        )]
        string DeveloperOrganization { get; }

        /// <summary>
        /// The customer’s organization
        /// </summary>
        [FamilyProperty(
            nameof(Customer),
            nameof(FamilyElementPresentationTexts.ProjectCustomer),
            nameof(FamilyElementPresentationTexts.DocumentationProject),
            editMode: Editable
        )]
        string Customer { get; }

        /// <summary>
        /// The project's stage in words (a formula over <see cref="Stage"/>)
        /// </summary>
        [FamilyProperty(
            nameof(StageInWords),
            nameof(FamilyElementPresentationTexts.ProjectStageInWords),
            nameof(FamilyElementPresentationTexts.DocumentationProject),
            editMode: ReadOnly
        )]
        string StageInWords { get; }

        /// <summary>
        /// Work type of the fifth participant, the standards control
        /// </summary>
        [FamilyProperty(
            nameof(Participant5WorkType),
            nameof(FamilyElementPresentationTexts.WorkType),
            nameof(FamilyElementPresentationTexts.ProjectParticipant5),
            editMode: Editable
        )]
        string Participant5WorkType { get; }

        /// <summary>
        /// Work type of the sixth participant, the chief project engineer
        /// </summary>
        [FamilyProperty(
            nameof(Participant6WorkType),
            nameof(FamilyElementPresentationTexts.WorkType),
            nameof(FamilyElementPresentationTexts.ProjectParticipant6),
            editMode: Editable
        )]
        string Participant6WorkType { get; }
    }
}
