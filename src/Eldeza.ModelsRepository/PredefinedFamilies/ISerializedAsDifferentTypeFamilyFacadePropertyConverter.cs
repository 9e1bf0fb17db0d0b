namespace Eldeza.ModelsRepository.PredefinedFamilies;

/// <summary>
/// Untyped metadata of a converter, giving the stored type and the facade property type.
/// </summary>
public interface ISerializedAsDifferentTypeFamilyFacadePropertyConverter
{
    Type SerializedValueType { get; }
    Type PropertyType { get; }
}

/// <summary>
///     Определяет возможность выполнить сохранение фасадного свойства в хранилище с определённым конверсием значения свойства.
/// </summary>
/// <typeparam name="TSerializedValue">Тип свойства DataContractProperty фасада</typeparam>
/// <typeparam name="TProperty">Тип свойства продуктового класса предопределенного семейства</typeparam>
public interface ISerializedAsDifferentTypeFamilyFacadePropertyConverter<TSerializedValue, TProperty> : ISerializedAsDifferentTypeFamilyFacadePropertyConverter
{
    /// <summary>
    /// The two conversions should round-trip, so a stored value read back equals the property
    /// value.
    /// </summary>
    TProperty FromSerializedValue(TSerializedValue value);
    TSerializedValue ToSerializedValue(TProperty value);
}
