using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.JointElementsSelectionProfile;

/// <summary>
/// A profile's ordered selection rules for the joint elements of one equipment type; several matchers of one type are merged.
/// </summary>
[PredefinedFamily("3B0E6C2A-5D41-4F8E-9A27-6C1D8E4B7F10", "JointElementProductMatcher")]
public interface IJointElementProductMatcher : IPredefinedFamilyFacade, IMultipleFamilyFacade
{
    [PropertySerializedType(typeof(FamilyFacadeId))]
    [FamilyProperty(nameof(JointElementType), nameof(JointElementType), "JointElementProductMatcher", PropertyEditMode.Hidden)]
    SelectionProfileJointElementType JointElementType { get; }
}
