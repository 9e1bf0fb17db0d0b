using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.BasicData.Documentation;

/// <summary>
/// The register of reference and attached documents placed on a view: it lists those documents of
/// its documentation set (filled from the set's <see cref="IReferenceAndAttachedDocumentsRegisterTemplates"/>).
/// </summary>
[PredefinedFamily("2F155CB6-A6BE-4F8E-99A4-568C7E0C379A", "ReferenceAndAttachedDocumentsRegister")]
[FamilyWithLimitedAccess(FamilyAccessibility.NotAppendable)]
public interface IReferenceAndAttachedDocumentsRegister : IDocumentationRegister, IMultipleFamilyFacade;
