/*
 * Declares the hidden, stored properties of an IFC mapping property filter, which hangs under a
 * family filter through OwningFamilyFilterId.
 */
using System.Collections.Generic;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.IfcMapping;

/// <summary>
/// Facade of a family filter's property filter: one field tested by an expression and conditions.
/// </summary>
[PredefinedFamily("{F2B61051-9172-428E-BA6B-3DA33332BB22}", "IfcMappingPropertyFilter")]
public interface IIfcMappingPropertyFilterFacade : IPredefinedFamilyFacade, IMultipleFamilyFacade
{
    /// <summary>
    /// Held as a FamilyId but declared to be serialized as an InstanceId, like the owner ids of the
    /// other mapping facades.
    /// </summary>
    [FamilyProperty(nameof(OwningFamilyFilterId), nameof(OwningFamilyFilterId), "IfcMappingPropertyFilter", PropertyEditMode.Hidden)]
    [PropertySerializedType(typeof(InstanceId))]
    FamilyId OwningFamilyFilterId { get; }

    [FamilyProperty(nameof(PropertyId), nameof(PropertyId), "IfcMappingPropertyFilter", PropertyEditMode.Hidden)]
    DataValueFieldId PropertyId { get; }

    [FamilyProperty(nameof(Expression), nameof(Expression), "IfcMappingPropertyFilter", PropertyEditMode.Hidden)]
    string Expression { get; }

    /// <summary>
    /// The conditions sit alongside the single Expression string; the facade itself sets no count
    /// or order rule on them.
    /// </summary>
    [FamilyProperty(nameof(PropertyFilterConditions), nameof(PropertyFilterConditions), "IfcMappingPropertyFilter", PropertyEditMode.Hidden)]
    IReadOnlyList<PropertyFilterCondition> PropertyFilterConditions { get; }
}
