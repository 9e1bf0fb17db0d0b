using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using FamilyElementPresentationTexts = Eldeza.ModelsRepository.BasicData.Resources.Strings;
using static Eldeza.ModelsRepository.PredefinedFamilies.FamilyAccessibility;
using static Eldeza.ModelsRepository.PredefinedFamilies.Enums.PropertyEditMode;
using static Eldeza.ModelsRepository.PredefinedFamilies.LockState;

namespace Eldeza.ModelsRepository.BasicData.Documentation
{
    /// <summary>
    /// Interface for working with the <c>DocumentationSetViewPosition</c> family.
    /// </summary>
    [PredefinedFamily("{5335A506-81DA-4BAA-BB7D-8735A9FE11F2}", nameof(FamilyElementPresentationTexts.DocumentationSetViewPosition))]
    [FamilyWithLimitedAccess(FamilyAccessibility.Appendable)]
    [FacadeComparer(typeof(DocumentationSetViewPositionEqualityComparer))]
    public interface IDocumentationSetViewPosition: IViewDocumentFamily, ISingleFamilyFacade
    {
        /// <summary>
        /// Position of the sheet in the documentation set
        /// </summary>
        [FamilyProperty(
            nameof(Position),
            nameof(FamilyElementPresentationTexts.DocumentationSetViewPosition),
            nameof(FamilyElementPresentationTexts.DocumentationSetViewPosition),
            editMode: Editable
            )]
        int Position { get;}

    }
}
