using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.IfcMapping;

/// <summary>
/// Export rule for one family field. A null FamilyId is allowed, and so is a null export mask.
/// </summary>
public sealed record IfcMappingPropertyExportTranslationRule(
    FamilyId? FamilyId,
    FamilyFieldId FamilyFieldId,
    IfcPropertyName IfcPropertyName,
    TypeDefinitionId IfcPropertyType,
    string? IfcPropertyCategory,
    IIfcMappingPropertyExportMask? ExportMask
) : IIfcMappingPropertyExportTranslationRule
{
    /// <summary>
    /// The IFC data type the property's value is written as; Eldeza.IfcMapping.Visualization.Implementation's editor gives it, the stored rule (Eldeza.IfcMapping.DataBuilding) has none.
    /// </summary>
    public IfcTypeInfo IfcDataType { get; init; } = IfcTypeInfo.Empty;

    /// <summary>
    /// A rule whose property type is TypeDefinitionId.Empty counts as disabled.
    /// </summary>
    public bool IsMappingEnabled =>
        IfcPropertyType != TypeDefinitionId.Empty;
}
