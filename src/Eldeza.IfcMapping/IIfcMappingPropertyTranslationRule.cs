using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.IfcMapping;

/// <summary>
///     Правило трансляции свойства при экспорте/импорте изделия в/из IFC
/// </summary>
public interface IIfcMappingPropertyTranslationRule
{
    /// <summary>
    ///     ID семейства свойства, если FamilyField является свойством объекта (TSOBJ)
    ///     В противном случае Null
    /// </summary>
    FamilyId? FamilyId { get; }

    /// <summary>
    ///     ID свойства, являющегося объектом трансляции.
    /// </summary>
    FamilyFieldId FamilyFieldId { get; }

    /// <summary>
    ///     Нетипизированное имя IFC-свойства
    /// </summary>
    IfcPropertyName IfcPropertyName { get; }

    /// <summary>
    ///     ID типа IFC-свойства
    /// </summary>
    TypeDefinitionId IfcPropertyType { get; }

    /// <summary>
    ///     Маппинг включен, если <see cref="IfcPropertyType"/> указано (не пустое).
    /// </summary>
    bool IsMappingEnabled { get; }

    /// <summary>
    ///     Категория IFC-свойства.
    /// </summary>
    string IfcPropertyCategory { get; }
}
