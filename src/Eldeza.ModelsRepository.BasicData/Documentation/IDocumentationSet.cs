using FamilyElementPresentationTexts = Eldeza.ModelsRepository.BasicData.Resources.Strings;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using static Eldeza.ModelsRepository.PredefinedFamilies.FamilyAccessibility;
using static Eldeza.ModelsRepository.PredefinedFamilies.Enums.PropertyEditMode;
using static Eldeza.ModelsRepository.PredefinedFamilies.LockState;

namespace Eldeza.ModelsRepository.BasicData.Documentation
{
    /// <summary>
    /// Interface for working with the <c>DocumentationSet</c> family - "Working documentation".
    /// </summary>
    [PredefinedFamily("B638B65F-183D-480F-A7CE-13A107CCE2CD", nameof(FamilyElementPresentationTexts.DocumentationSet))]
    [NecessarilyFamily]
    [FamilyWithLimitedAccess(FamilyAccessibility.Appendable)]
    [FacadeComparer(typeof(DocumentationSetEqualityComparer))]
    public interface IDocumentationSet : INonModelProduct, ISingleFamilyFacade
    {
        /// <summary>
        /// Mark
        /// </summary>
        [FamilyProperty(
            nameof(Mark),
            nameof(FamilyElementPresentationTexts.Mark),
            "MainDocumentationSet",
            editMode: Editable,
            lockState: LockState.LockDefault
        )]
        string Mark { get; }

        /// <summary>
        /// Identification number
        /// </summary>
        [FamilyProperty(
            nameof(Designation),
            nameof(FamilyElementPresentationTexts.Designation),
            "MainDocumentationSet",
            editMode: Editable,
            lockState: LockState.LockDefault
        )]
        string Designation { get; }

        /// <summary>
        /// The number of the last sheet of this set
        /// </summary>
        [FamilyProperty(
            nameof(SheetCount),
            nameof(FamilyElementPresentationTexts.SheetCount),
            "MainDocumentationSet",
            editMode: ReadOnly,
            lockState: LockState.LockDefault
        )]
        int SheetCount { get; }
    }
}
