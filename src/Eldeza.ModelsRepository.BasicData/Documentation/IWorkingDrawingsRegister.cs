using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.BasicData.Documentation;

/// <summary>
/// The register of working drawings placed on a view: it lists the sheets and documents of its
/// documentation set (filled from the set's <see cref="IWorkingDrawingsRegisterTemplates"/>).
/// </summary>
[PredefinedFamily("CFDACE53-0F36-4B18-BBD1-38C86632564A", "WorkingDrawingsRegister")]
[FamilyWithLimitedAccess(FamilyAccessibility.NotAppendable)]
public interface IWorkingDrawingsRegister : IDocumentationRegister, IMultipleFamilyFacade;
