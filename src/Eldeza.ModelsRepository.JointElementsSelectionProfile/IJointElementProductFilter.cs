using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.JointElementsSelectionProfile;

/// <summary>
/// A product filter of a selection rule; a product passes it when all its connection filters pass.
/// </summary>
[PredefinedFamily("5A6B3F82-E1C9-4D07-9B4A-2E8C6D1F0A53", "JointElementProductFilter")]
public interface IJointElementProductFilter : IPredefinedFamilyFacade, IMultipleFamilyFacade
{
    [PropertySerializedType(typeof(InstanceId))]
    [FamilyProperty(nameof(OwningSelectionRuleId), nameof(OwningSelectionRuleId), "JointElementProductFilter", PropertyEditMode.Hidden)]
    FamilyId OwningSelectionRuleId { get; }
}
