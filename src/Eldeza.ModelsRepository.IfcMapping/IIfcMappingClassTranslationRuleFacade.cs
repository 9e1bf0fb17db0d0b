using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.IfcMapping;

/// <summary>
/// Facade of an IFC mapping profile's rule that translates a class; a profile holds many.
/// </summary>
[PredefinedFamily("{91CA0494-D2E3-4AA2-8B0F-2C1E2A9AC574}", "IfcMappingClassTranslationRule")]
public interface IIfcMappingClassTranslationRuleFacade : IPredefinedFamilyFacade, IMultipleFamilyFacade
{
    /// <summary>
    /// The schema version profile the rule belongs to.
    /// </summary>
    [FamilyProperty(nameof(OwningVersionedProfileId), nameof(OwningVersionedProfileId), "IfcMappingClassTranslationRule", PropertyEditMode.Hidden)]
    [PropertySerializedType(typeof(InstanceId))]
    FamilyId OwningVersionedProfileId { get; }

    /// <summary>
    /// The IFC class the rule translates.
    /// </summary>
    [FamilyProperty(nameof(IfcClass), nameof(IfcClass), "IfcMappingClassTranslationRule", PropertyEditMode.Hidden)]
    IfcObjectClass IfcClass { get; }

    /// <summary>
    /// Orders the rules of one owner.
    /// </summary>
    [FamilyProperty(nameof(SerialNumber), nameof(SerialNumber), "IfcMappingClassTranslationRule", PropertyEditMode.Hidden)]
    int SerialNumber { get; }
}
