using DefaultValueResources = Eldeza.ModelsRepository.BasicData.Resources.DefaultValueStrings;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using static Eldeza.ModelsRepository.PredefinedFamilies.FamilyAccessibility;
using static Eldeza.ModelsRepository.PredefinedFamilies.LockState;
using static Eldeza.ModelsRepository.PredefinedFamilies.Enums.PropertyEditMode;

namespace Eldeza.ModelsRepository.BasicData.Documentation
{
    /// <summary>
    /// Interface for working with the <c>MainSetDocument</c> family - the main title sheet in documentation set.
    /// </summary>
    [PredefinedFamily("7ABE44DC-F660-448F-99A7-C4256BE21E25", nameof(MainSetDocument))]
    [FamilyWithLimitedAccess(FamilyAccessibility.Appendable)]
    [FacadeComparer(typeof(MainSetDocumentEqualityComparer))]
    public interface IMainSetDocument : IStampedDocumentationSheetBase, INumberedDocumentationSheetBase, ISingleFamilyFacade
    {
        /// <summary>
        /// Title
        /// </summary>
        [FamilyProperty(
            name: nameof(Title),
            property: nameof(FamilyElementPresentationTexts.DocumentTitle),
            family: nameof(MainSetDocument),
            editMode: TitleMainReadOnly | Editable,
            lockState: LockState.LockDefault
        )]
        string Title { get; }
        
        /// <summary>
        /// Document number
        /// </summary>
        [FamilyProperty(
            name: nameof(Number),
            property: nameof(FamilyElementPresentationTexts.DocumentNumber),
            family: nameof(MainSetDocument),
            editMode: TitleMainReadOnly | Editable,
            lockState: LockState.LockDefault
        )]
        string Number { get; }

        /// <summary>
        /// Identification number
        /// </summary>
        [FamilyProperty(
            name: nameof(Designation),
            property: nameof(FamilyElementPresentationTexts.Designation),
            family: nameof(MainSetDocument),
            editMode: TitleMainReadOnly | Editable,
            lockState: LockState.LockDefault
        )]
        string Designation { get; }

        /// <summary>
        /// Note
        /// </summary>
        [FamilyProperty(
            name: nameof(Note),
            property: nameof(FamilyElementPresentationTexts.Note),
            family: nameof(MainSetDocument),
            editMode: TitleMainReadOnly | Editable,
            lockState: LockState.LockDefault
        )]
        string Note { get; }
    }
}
