using DefaultValueResources = Eldeza.ModelsRepository.BasicData.Resources.DefaultValueStrings;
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
            name: nameof(AutoNumberKey),
            property: nameof(FamilyElementPresentationTexts.AutoNumberKey),
            family: nameof(SheetNumbering),
            editMode: Editable
        )]
        InstanceId AutoNumberKey { get; }

        /// <summary>
        /// Manually set sheet number
        /// </summary>
        [FamilyProperty(
            name: nameof(ManualNumber),
            property: nameof(FamilyElementPresentationTexts.ManualSheetNumber),
            family: nameof(SheetNumbering),
            editMode: Editable,
            lockState: LockState.LockDefault)]
        string ManualNumber { get; }
    }
}
