/*
 * Declares the hidden, stored properties of a family filter within an IFC mapping instance filter.
 * Each property's names come from nameof, so renaming a property changes the strings its attribute
 * receives.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.IfcMapping;

/// <summary>
/// Facade of an instance filter's family filter: a family, the condition put on it and where it is looked for.
/// </summary>
[PredefinedFamily("{E35260F4-7403-437A-9A01-B0EB2D7B9C66}", "IfcMappingFamilyFilter")]
public interface IIfcMappingFamilyFilterFacade : IPredefinedFamilyFacade, IMultipleFamilyFacade
{
    /// <summary>
    /// Held as a FamilyId but declared to be serialized as an InstanceId.
    /// </summary>
    [FamilyProperty(nameof(OwningInstanceFilterId), nameof(OwningInstanceFilterId), "IfcMappingFamilyFilter", PropertyEditMode.Hidden)]
    [PropertySerializedType(typeof(InstanceId))]
    FamilyId OwningInstanceFilterId { get; }

    [FamilyProperty(nameof(SelectedFamilyFacadeId), nameof(SelectedFamilyFacadeId), "IfcMappingFamilyFilter", PropertyEditMode.Hidden)]
    FamilyFacadeId SelectedFamilyFacadeId { get; }

    [FamilyProperty(nameof(FamilyCondition), nameof(FamilyCondition), "IfcMappingFamilyFilter", PropertyEditMode.Hidden)]
    FilterByFamilyCondition FamilyCondition { get; }

    /// <summary>
    /// Paired with FamilyLocationLevel below, which is unsigned, so a level can never be negative.
    /// </summary>
    [FamilyProperty(nameof(FamilyLocation), nameof(FamilyLocation), "IfcMappingFamilyFilter", PropertyEditMode.Hidden)]
    FamilyLocation FamilyLocation { get; }

    [FamilyProperty(nameof(FamilyLocationLevel), nameof(FamilyLocationLevel), "IfcMappingFamilyFilter", PropertyEditMode.Hidden)]
    uint FamilyLocationLevel { get; }

    [FamilyProperty(nameof(AbsenceFamilyLocation), nameof(AbsenceFamilyLocation), "IfcMappingFamilyFilter", PropertyEditMode.Hidden)]
    AbsenceFamilyLocation AbsenceFamilyLocation { get; }

    /// <summary>
    /// Position of this filter among its owner's family filters; nothing here puts a range or
    /// uniqueness rule on it.
    /// </summary>
    [FamilyProperty(nameof(SerialNumber), nameof(SerialNumber), "IfcMappingFamilyFilter", PropertyEditMode.Hidden)]
    int SerialNumber { get; }
}
