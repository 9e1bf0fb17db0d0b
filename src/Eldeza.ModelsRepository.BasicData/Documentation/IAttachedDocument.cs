using FamilyElementPresentationTexts = Eldeza.ModelsRepository.BasicData.Resources.Strings;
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
    [PredefinedFamily("0E2F75D6-999D-413A-B0F7-1143127898A5", nameof(FamilyElementPresentationTexts.AttachedDocument))]
    [FamilyWithLimitedAccess(FamilyAccessibility.Appendable)]
    [FacadeComparer(typeof(AttachedDocumentEqualityComparer))]
    public interface IAttachedDocument: IStampedDocumentationSheetBase, ISingleFamilyFacade
    {
        /// <summary>
        /// Title
        /// </summary>
        [FamilyProperty(
            nameof(Title),
            nameof(FamilyElementPresentationTexts.AttachedDocumentTitle),
            nameof(FamilyElementPresentationTexts.AttachedDocument),
            editMode: Editable,
            lockState: LockState.LockDefault
            )]
        string Title { get; }

        /// <summary>
        /// Document code
        /// </summary>
        [FamilyProperty(
            nameof(DocumentTypeCode),
            "DocumentTypeCode",
            nameof(FamilyElementPresentationTexts.AttachedDocument),
            editMode: Editable,
            lockState: LockState.LockDefault
            )]
        string DocumentTypeCode { get; }

        /// <summary>
        /// Identification number
        /// </summary>
        [FamilyProperty(
            nameof(Designation),
            nameof(FamilyElementPresentationTexts.Designation),
            nameof(FamilyElementPresentationTexts.AttachedDocument),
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
            nameof(FamilyElementPresentationTexts.AttachedDocument),
            editMode: Editable,
            lockState: LockState.LockDefault
            )]
        string Note { get; }
    }
}
