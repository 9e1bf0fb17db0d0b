/*
 * Declares a predefined family facade for one condition of a selection rule. It holds the owning
 * rule's id, the facade and property ids that pick a field, and the operator used to compare the
 * master product's field with the joint element's.
 */
using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.JointElementsSelectionProfile;

/// <summary>
/// A condition of a selection rule: a field of the master product the joint element's same field is compared with.
/// </summary>
[PredefinedFamily("C4D19E70-2A58-4B3F-8E16-5F0B7A2D9C38", "JointElementMasterProductMatchingFilter")]
public interface IJointElementMasterProductMatchingFilter : IPredefinedFamilyFacade, IMultipleFamilyFacade
{
    /// <summary>
    /// Stored as InstanceId while read as FamilyId, so the type definition is looked up for
    /// InstanceId.
    /// </summary>
    [PropertySerializedType(typeof(InstanceId))]
    [FamilyProperty(nameof(OwningSelectionRuleId), nameof(OwningSelectionRuleId), "JointElementMasterProductMatchingFilter", PropertyEditMode.Hidden)]
    FamilyId OwningSelectionRuleId { get; }

    /// <summary>
    /// This and PropertyIdToMatch together name the one field compared on both products.
    /// </summary>
    [FamilyProperty(nameof(FamilyFacadeIdToMatch), nameof(FamilyFacadeIdToMatch), "JointElementMasterProductMatchingFilter", PropertyEditMode.Hidden)]
    FamilyFacadeId FamilyFacadeIdToMatch { get; }

    [FamilyProperty(nameof(PropertyIdToMatch), nameof(PropertyIdToMatch), "JointElementMasterProductMatchingFilter", PropertyEditMode.Hidden)]
    DataValueFieldId PropertyIdToMatch { get; }

    /// <summary>
    /// Like the other properties here, it carries the Hidden edit mode; its type definition comes
    /// from ComparisonOperator itself.
    /// </summary>
    [FamilyProperty(nameof(ComparisonOperator), nameof(ComparisonOperator), "JointElementMasterProductMatchingFilter", PropertyEditMode.Hidden)]
    ComparisonOperator ComparisonOperator { get; }
}
