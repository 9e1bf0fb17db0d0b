using DefaultValueResources = Eldeza.ModelsRepository.BasicData.Resources.DefaultValueStrings;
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
    [PredefinedFamily("0B7418DE-6A51-407A-B16F-82ACBAAEFB78", nameof(MainSetSheet))]
    [FamilyWithLimitedAccess(FamilyAccessibility.Appendable)]
    [FacadeComparer(typeof(MainSetSheetEqualityComparer))]
    public interface IMainSetSheet : IStampedDocumentationSheetBase, INumberedDocumentationSheetBase, ISingleFamilyFacade
    {
        /// <summary>
        /// Title on sheet
        /// </summary>
        [FamilyProperty(
            name: nameof(Title),
            property: nameof(FamilyElementPresentationTexts.SheetTitle),
            family: nameof(MainSetSheet),
            editMode: TitleMainReadOnly | Editable,
            lockState: LockState.LockDefault
        )]
        string Title { get; }
        
        /// <summary>
        /// Sheet number
        /// </summary>
        [FamilyProperty(
            name: nameof(Number),
            property: nameof(FamilyElementPresentationTexts.SheetNumber),
            family: nameof(MainSetSheet),
            editMode: TitleMainReadOnly | Editable,
            lockState: LockState.LockDefault
        )]
        string Number { get; }

        /// <summary>
        /// Note
        /// </summary>
        [FamilyProperty(
            name: nameof(Note),
            property: nameof(FamilyElementPresentationTexts.Note),
            family: nameof(MainSetSheet),
            editMode: TitleMainReadOnly | Editable,
            lockState: LockState.LockDefault
        )]
        string Note { get; }
    }
}
