using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.IfcMapping;

/// <summary>
/// Facade of a class rule's instance filter; a class rule holds several, ordered by serial number.
/// </summary>
[PredefinedFamily("{8DC74309-FF78-4536-88B4-B9719F158CA6}", "IfcMappingInstanceFilter")]
public interface IIfcMappingInstanceFilterFacade : IPredefinedFamilyFacade, IMultipleFamilyFacade
{
    [FamilyProperty(nameof(OwningClassTranslationRuleId), nameof(OwningClassTranslationRuleId), "IfcMappingInstanceFilter", PropertyEditMode.Hidden)]
    [PropertySerializedType(typeof(InstanceId))]
    FamilyId OwningClassTranslationRuleId { get; }

    [FamilyProperty(nameof(SerialNumber), nameof(SerialNumber), "IfcMappingInstanceFilter", PropertyEditMode.Hidden)]
    int SerialNumber { get; }
}
