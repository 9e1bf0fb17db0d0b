using FamilyElementPresentationTexts = Eldeza.ModelsRepository.BasicData.Resources.Strings;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.DataProvider;
using static Eldeza.ModelsRepository.PredefinedFamilies.FamilyAccessibility;
using static Eldeza.ModelsRepository.PredefinedFamilies.LockState;
using static Eldeza.ModelsRepository.PredefinedFamilies.Enums.PropertyEditMode;

namespace Eldeza.ModelsRepository.BasicData.Documentation
{
    /// <summary>
    /// Basic interface for working with documentation sheets.
    /// </summary>
    public interface INumberedDocumentationSheetBase: IDocumentationSheet
    {
        /// <summary>
        /// Sheet number key.
        /// </summary>
        [FamilyProperty(
            nameof(AutoNumberKey),
            nameof(FamilyElementPresentationTexts.AutoNumberKey),
            nameof(FamilyElementPresentationTexts.SheetNumbering),
            editMode: Editable
        )]
        InstanceId AutoNumberKey { get; }

        /// <summary>
        /// Manually set sheet number
        /// </summary>
        [FamilyProperty(
            nameof(ManualNumber),
            nameof(FamilyElementPresentationTexts.ManualSheetNumber),
            nameof(FamilyElementPresentationTexts.SheetNumbering),
            editMode: Editable,
            lockState: LockState.LockDefault)]
        string ManualNumber { get; }
    }
}
