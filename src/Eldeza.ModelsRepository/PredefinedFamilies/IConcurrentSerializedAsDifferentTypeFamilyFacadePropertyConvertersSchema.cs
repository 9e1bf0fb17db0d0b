namespace Eldeza.ModelsRepository.PredefinedFamilies;

/// <summary>
///     Схема внешнего типа свойства, предполагающая нетривиальную обработку значения свойства (конверсию)
/// </summary>
public interface IConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersSchema
{
    /// <summary>
    /// Finds the converter for this exact pair of the serialized type and the property type.
    /// </summary>
    ISerializedAsDifferentTypeFamilyFacadePropertyConverter<TSerializedValue, TProperty> GetConverter<TSerializedValue, TProperty>();
    IEnumerable<ISerializedAsDifferentTypeFamilyFacadePropertyConverter> Converters { get; }
}
