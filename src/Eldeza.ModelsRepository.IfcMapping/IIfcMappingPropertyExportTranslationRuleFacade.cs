using System.Collections.Generic;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.IfcMapping;

/// <summary>
/// Facade of an instance rule's property export rule: the IFC property (name, category, type) a mask over family fields writes.
/// </summary>
[PredefinedFamily("{FE7C7EB5-F69B-44AC-97FE-BFE97396579E}", "IfcMappingPropertyExportTranslationRule")]
public interface IIfcMappingPropertyExportTranslationRuleFacade : IPredefinedFamilyFacade, IMultipleFamilyFacade
{
    /// <summary>
    /// The instance rule the property rule belongs to.
    /// </summary>
    [FamilyProperty(nameof(OwningInstanceTranslationRuleId), nameof(OwningInstanceTranslationRuleId), "IfcMappingPropertyTranslationRule", PropertyEditMode.Hidden)]
    [PropertySerializedType(typeof(InstanceId))]
    FamilyId OwningInstanceTranslationRuleId { get; }

    [FamilyProperty(nameof(IfcPropertyName), nameof(IfcPropertyName), "IfcMappingPropertyTranslationRule", PropertyEditMode.Hidden)]
    IfcPropertyName IfcPropertyName { get; }

    /// <summary>
    /// The IFC property set; empty for none.
    /// </summary>
    [FamilyProperty(nameof(IfcCategory), nameof(IfcCategory), "IfcMappingPropertyTranslationRule", PropertyEditMode.Hidden)]
    string IfcCategory { get; }

    /// <summary>
    /// The IFC property's value type; <see cref="TypeDefinitionId.Empty"/> disables the rule.
    /// </summary>
    [FamilyProperty(nameof(IfcPropertyTypeId), nameof(IfcPropertyTypeId), "IfcMappingPropertyTranslationRule", PropertyEditMode.Hidden)]
    TypeDefinitionId IfcPropertyTypeId { get; }

    [FamilyProperty(nameof(ExportMaskExpression), nameof(ExportMaskExpression), "IfcMappingPropertyTranslationRule", PropertyEditMode.Hidden)]
    string ExportMaskExpression { get; }

    /// <summary>
    /// The family fields the mask reads; the first is the main one.
    /// </summary>
    [FamilyProperty(nameof(ExportMaskDependencies), nameof(ExportMaskDependencies), "IfcMappingPropertyTranslationRule", PropertyEditMode.Hidden)]
    IReadOnlyList<IfcMappingExportMaskDependency> ExportMaskDependencies { get; }
}
