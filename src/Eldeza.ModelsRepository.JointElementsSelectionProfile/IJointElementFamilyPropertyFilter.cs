/*
 * Declares a predefined family facade with four hidden properties. One links the filter to its
 * owner; a facade id and a property id name one field, and a condition holds the test applied to
 * it.
 */
using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.JointElementsSelectionProfile;

/// <summary>
/// A connection filter's condition on one field of the connection point.
/// </summary>
[PredefinedFamily("1D8F6A39-C2B7-4E14-A5F0-9B3E7C6D2A85", "JointElementFamilyPropertyFilter")]
public interface IJointElementFamilyPropertyFilter : IPredefinedFamilyFacade, IMultipleFamilyFacade
{
    /// <summary>
    /// Exposed as FamilyId but stored as InstanceId, so the description provider looks up
    /// InstanceId's type definition.
    /// </summary>
    [PropertySerializedType(typeof(InstanceId))]
    [FamilyProperty(nameof(OwningFilterId), nameof(OwningFilterId), "JointElementFamilyPropertyFilter", PropertyEditMode.Hidden)]
    FamilyId OwningFilterId { get; }

    /// <summary>
    /// This and PropertyId carry no PropertySerializedType, so each is described by its declared
    /// type.
    /// </summary>
    [FamilyProperty(nameof(FamilyFacadeId), nameof(FamilyFacadeId), "JointElementFamilyPropertyFilter", PropertyEditMode.Hidden)]
    FamilyFacadeId FamilyFacadeId { get; }

    [FamilyProperty(nameof(PropertyId), nameof(PropertyId), "JointElementFamilyPropertyFilter", PropertyEditMode.Hidden)]
    DataValueFieldId PropertyId { get; }

    /// <summary>
    /// Like the two before it, the condition is stored in its own declared type.
    /// </summary>
    [FamilyProperty(nameof(PropertyFilterCondition), nameof(PropertyFilterCondition), "JointElementFamilyPropertyFilter", PropertyEditMode.Hidden)]
    JointElementPropertyFilterCondition PropertyFilterCondition { get; }
}
