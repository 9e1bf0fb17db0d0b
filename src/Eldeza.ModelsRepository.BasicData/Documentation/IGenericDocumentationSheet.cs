using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.BasicData.Documentation;

/// <summary>
/// Interface for working with the <c>GenericDocumentationSheet</c> family - "Generic sheet" of a documentation set.
/// </summary>
[PredefinedFamily("2DA14F46-BBA7-488A-9D8F-015E969AFD94", "GenericDocumentationSheet")]
[FamilyWithLimitedAccess(FamilyAccessibility.Appendable)]
[FacadeComparer(typeof(GenericDocumentationSheetEqualityComparer))]
public interface IGenericDocumentationSheet : IDocumentationSheet, ISingleFamilyFacade
{
    /// <summary>
    /// Identification number
    /// </summary>
    [FamilyProperty("Designation", "Designation", "GenericDocumentationSheet", PropertyEditMode.Editable, null, LockState.LockDefault)]
    string Designation { get; }
}
