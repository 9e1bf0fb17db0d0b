namespace Eldeza.IfcMapping;

/// <summary>
///     Правило трансляции свойства при ЭКСПОРТЕ изделия в IFC
/// </summary>
public interface IIfcMappingPropertyExportTranslationRule : IIfcMappingPropertyTranslationRule
{
    /// <summary>
    ///     Маска для конкретизации значения свойства и зависимости от величины измерения
    /// </summary>
    IIfcMappingPropertyExportMask ExportMask { get; }
}
