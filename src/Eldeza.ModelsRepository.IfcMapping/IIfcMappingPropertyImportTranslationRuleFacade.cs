using System.Collections.Generic;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.IfcMapping;

/// <summary>
/// Facade of an instance rule's property import rule: the family field an IFC property is read into, through a mask.
/// </summary>
[PredefinedFamily("{79CCEEDE-C172-4713-90B0-B52EACF72785}", "IfcMappingPropertyImportTranslationRule")]
public interface IIfcMappingPropertyImportTranslationRuleFacade : IPredefinedFamilyFacade, IMultipleFamilyFacade
{
    /// <summary>
    /// The instance rule the property rule belongs to.
    /// </summary>
    [FamilyProperty(nameof(OwningInstanceTranslationRuleId), nameof(OwningInstanceTranslationRuleId), "IfcMappingPropertyTranslationRule", PropertyEditMode.Hidden)]
    [PropertySerializedType(typeof(InstanceId))]
    FamilyId OwningInstanceTranslationRuleId { get; }

    /// <summary>
    /// The field of the target family.
    /// </summary>
    [FamilyProperty(nameof(PropertyId), nameof(PropertyId), "IfcMappingPropertyTranslationRule", PropertyEditMode.Hidden)]
    DataValueFieldId PropertyId { get; }

    /// <summary>
    /// The target family.
    /// </summary>
    [FamilyProperty(nameof(FamilyFacadeId), nameof(FamilyFacadeId), "IfcMappingPropertyTranslationRule", PropertyEditMode.Hidden)]
    FamilyFacadeId FamilyFacadeId { get; }

    [FamilyProperty(nameof(ImportMaskExpression), nameof(ImportMaskExpression), "IfcMappingPropertyTranslationRule", PropertyEditMode.Hidden)]
    string ImportMaskExpression { get; }

    /// <summary>
    /// The IFC properties the mask reads; the first is the main one.
    /// </summary>
    [FamilyProperty(nameof(ImportMaskDependencies), nameof(ImportMaskDependencies), "IfcMappingPropertyTranslationRule", PropertyEditMode.Hidden)]
    IReadOnlyList<IfcMappingImportMaskDependency> ImportMaskDependencies { get; }
}
