using DefaultValueResources = Eldeza.ModelsRepository.BasicData.Resources.DefaultValueStrings;
using Eldeza.ModelsRepository.PredefinedFamilies;
using static Eldeza.ModelsRepository.PredefinedFamilies.FamilyAccessibility;
using static Eldeza.ModelsRepository.PredefinedFamilies.LockState;
using static Eldeza.ModelsRepository.PredefinedFamilies.Enums.PropertyEditMode;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;

namespace Eldeza.ModelsRepository.BasicData.Documentation
{
    /// <summary>
    /// Interface for working with the <c>AttachedDocument</c> family - "Attached document".
    /// </summary>
    [PredefinedFamily("0E2F75D6-999D-413A-B0F7-1143127898A5", nameof(AttachedDocument))]
    [FamilyWithLimitedAccess(FamilyAccessibility.Appendable)]
    [FacadeComparer(typeof(AttachedDocumentEqualityComparer))]
    public interface IAttachedDocument: IStampedDocumentationSheetBase, ISingleFamilyFacade
    {
        /// <summary>
        /// Title
        /// </summary>
        [FamilyProperty(
            name: nameof(Title),
            property: nameof(FamilyElementPresentationTexts.AttachedDocumentTitle),
            family: nameof(AttachedDocument),
            editMode: TitleMainReadOnly | Editable,
            lockState: LockState.LockDefault
            )]
        string Title { get; }

        /// <summary>
        /// Document code
        /// </summary>
        [FamilyProperty(
            name: nameof(DocumentTypeCode),
            property: "DocumentTypeCode",
            family: nameof(AttachedDocument),
            editMode: TitleMainReadOnly | Editable,
            lockState: LockState.LockDefault
            )]
        string DocumentTypeCode { get; }

        /// <summary>
        /// Identification number
        /// </summary>
        [FamilyProperty(
            name: nameof(Designation),
            property: nameof(FamilyElementPresentationTexts.Designation),
            family: nameof(AttachedDocument),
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
            family: nameof(AttachedDocument),
            editMode: TitleMainReadOnly | Editable,
            lockState: LockState.LockDefault
            )]
        string Note { get; }
    }
}
