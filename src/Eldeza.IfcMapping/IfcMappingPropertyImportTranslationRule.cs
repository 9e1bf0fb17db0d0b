using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.IfcMapping;

/// <summary>
///     Правило трансляции свойства при ИМПОРТЕ изделия из IFC
/// </summary>
/// <param name="FamilyId">
///     ID семейства свойства, если FamilyField является свойством объекта (TSOBJ)
///     В противном случае Null
/// </param>
/// <param name="FamilyFieldId">ID свойства, являющегося объектом трансляции</param>
/// <param name="IfcPropertyName">Нетипизированное имя IFC-свойства </param>
/// <param name="IfcPropertyType">
///     ID типа IFC-свойства, или <see cref="TypeDefinitionId.Empty"/>, если требуется
///     расширенное правило импорта, позволяющее трансформировать типизированное IFC-свойство
/// </param>
/// <param name="IfcPropertyCategory">Категория IFC-свойства</param>
/// <param name="ImportMask">
///     Маска для конкретизации значения свойства и зависимые величины измерения На каждое вхождение
///     {NumericValue} в этой строке будет заменено готовое строковое число
/// </param>
public sealed record IfcMappingPropertyImportTranslationRule(
    FamilyId? FamilyId,
    FamilyFieldId FamilyFieldId,
    IfcPropertyName IfcPropertyName,
    TypeDefinitionId IfcPropertyType,
    string IfcPropertyCategory,
    IIfcMappingPropertyImportMask ImportMask)
    : IIfcMappingPropertyImportTranslationRule
{
    /// <inheritdoc />
    public bool IsMappingEnabled => IfcPropertyType != TypeDefinitionId.Empty;
}
