using FamilyElementPresentationTexts = Eldeza.ModelsRepository.BasicData.Resources.Strings;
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
    [PredefinedFamily("7ABE44DC-F660-448F-99A7-C4256BE21E25", nameof(FamilyElementPresentationTexts.MainSetDocument))]
    [FamilyWithLimitedAccess(FamilyAccessibility.Appendable)]
    [FacadeComparer(typeof(MainSetDocumentEqualityComparer))]
    public interface IMainSetDocument : IStampedDocumentationSheetBase, INumberedDocumentationSheetBase, ISingleFamilyFacade
    {
        /// <summary>
        /// Title
        /// </summary>
        [FamilyProperty(
            nameof(Title),
            nameof(FamilyElementPresentationTexts.DocumentTitle),
            nameof(FamilyElementPresentationTexts.MainSetDocument),
            editMode: Editable,
            lockState: LockState.LockDefault
        )]
        string Title { get; }
        
        /// <summary>
        /// Document number
        /// </summary>
        [FamilyProperty(
            nameof(Number),
            nameof(FamilyElementPresentationTexts.DocumentNumber),
            nameof(FamilyElementPresentationTexts.MainSetDocument),
            editMode: Editable,
            lockState: LockState.LockDefault
        )]
        string Number { get; }

        /// <summary>
        /// Identification number
        /// </summary>
        [FamilyProperty(
            nameof(Designation),
            nameof(FamilyElementPresentationTexts.Designation),
            nameof(FamilyElementPresentationTexts.MainSetDocument),
            editMode: Editable,
            lockState: LockState.LockDefault
        )]
        string Designation { get; }

        /// <summary>
        /// Note
        /// </summary>
        [FamilyProperty(
            nameof(Note),
            nameof(FamilyElementPresentationTexts.Note),
            nameof(FamilyElementPresentationTexts.MainSetDocument),
            editMode: Editable,
            lockState: LockState.LockDefault
        )]
        string Note { get; }
    }
}
