namespace Eldeza.IfcMapping;

/// <summary>
///     Правило трансляции для импортируемого свойства
/// </summary>
public interface IIfcMappingPropertyImportTranslationRule : IIfcMappingPropertyTranslationRule
{
    /// <summary>
    /// Each {NumericValue} in the mask becomes the number string.
    /// </summary>
    IIfcMappingPropertyImportMask ImportMask { get; }
}
