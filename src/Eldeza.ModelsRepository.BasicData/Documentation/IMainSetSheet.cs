using FamilyElementPresentationTexts = Eldeza.ModelsRepository.BasicData.Resources.Strings;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using static Eldeza.ModelsRepository.PredefinedFamilies.FamilyAccessibility;
using static Eldeza.ModelsRepository.PredefinedFamilies.LockState;
using static Eldeza.ModelsRepository.PredefinedFamilies.Enums.PropertyEditMode;

namespace Eldeza.ModelsRepository.BasicData.Documentation
{
    /// <summary>
    /// Interface for working with the <c>MainSetSheet</c> family - "Main documentation set sheet".
    /// </summary>
    [PredefinedFamily("0B7418DE-6A51-407A-B16F-82ACBAAEFB78", nameof(FamilyElementPresentationTexts.MainSetSheet))]
    [FamilyWithLimitedAccess(FamilyAccessibility.Appendable)]
    [FacadeComparer(typeof(MainSetSheetEqualityComparer))]
    public interface IMainSetSheet : IStampedDocumentationSheetBase, INumberedDocumentationSheetBase, ISingleFamilyFacade
    {
        /// <summary>
        /// Title on sheet
        /// </summary>
        [FamilyProperty(
            nameof(Title),
            nameof(FamilyElementPresentationTexts.SheetTitle),
            nameof(FamilyElementPresentationTexts.MainSetSheet),
            editMode: Editable,
            lockState: LockState.LockDefault
        )]
        string Title { get; }
        
        /// <summary>
        /// Sheet number
        /// </summary>
        [FamilyProperty(
            nameof(Number),
            nameof(FamilyElementPresentationTexts.SheetNumber),
            nameof(FamilyElementPresentationTexts.MainSetSheet),
            editMode: Editable,
            lockState: LockState.LockDefault
        )]
        string Number { get; }

        /// <summary>
        /// Note
        /// </summary>
        [FamilyProperty(
            nameof(Note),
            nameof(FamilyElementPresentationTexts.Note),
            nameof(FamilyElementPresentationTexts.MainSetSheet),
            editMode: Editable,
            lockState: LockState.LockDefault
        )]
        string Note { get; }
    }
}
