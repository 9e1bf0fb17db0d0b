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
    IfcTypeInfo IfcDataType,
    string? IfcPropertyCategory,
    IIfcMappingPropertyExportMask? ExportMask
) : IIfcMappingPropertyExportTranslationRule
{
    /// <summary>
    /// A rule whose property type is TypeDefinitionId.Empty counts as disabled.
    /// </summary>
    public bool IsMappingEnabled =>
        IfcPropertyType != TypeDefinitionId.Empty;
}
