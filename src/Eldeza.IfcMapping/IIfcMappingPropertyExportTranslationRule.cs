using Eldeza.ModelsRepository.DataProvider;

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

    /// <summary>
    ///     The IFC data type the property's value is written as (Eldeza.IfcMapping.Visualization.Implementation gives it, Eldeza.IfcMapping.CommandHandlers keeps it).
    /// </summary>
    IfcTypeInfo IfcDataType { get; }
}
