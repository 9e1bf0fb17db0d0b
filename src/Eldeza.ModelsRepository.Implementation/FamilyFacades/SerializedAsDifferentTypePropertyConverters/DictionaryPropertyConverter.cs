using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades.SerializedAsDifferentTypePropertyConverters;

/// <summary>
/// Property converter for collections of key value pairs.
/// </summary>
/// <typeparam name="TSerializedKey">Type of the dictionary key in the serialized format.</typeparam>
/// <typeparam name="TSerializedValue">Type of the dictionary value in the serialized format.</typeparam>
/// <typeparam name="TKey">Type of the dictionary key in the runtime format.</typeparam>
/// <typeparam name="TValue">Type of the dictionary value in the runtime format.</typeparam>
internal sealed class DictionaryPropertyConverter<TSerializedKey, TSerializedValue, TKey, TValue> :
    SerializedAsDifferentTypeFamilyFacadePropertyConverter<IReadOnlyDictionary<TSerializedKey, TSerializedValue>, IReadOnlyDictionary<TKey, TValue>>
{
    private readonly BidirectionalSingleValueConverter<TSerializedKey, TKey> _keyConverter;
    private readonly BidirectionalSingleValueConverter<TSerializedValue, TValue> _valueConverter;

    /// <summary>
    /// Initializes new instance of <see cref="DictionaryPropertyConverter{TOriginalKey,TOriginalValue,TConvertedKey,TConvertedValue}" />.
    /// </summary>
    /// <param name="keyConverter">Converter for the dictionary key.</param>
    /// <param name="valueConverter">Converter for the dictionary value.</param>
    public DictionaryPropertyConverter(ISerializedAsDifferentTypeFamilyFacadePropertyConverter<TSerializedKey, TKey> keyConverter,
        ISerializedAsDifferentTypeFamilyFacadePropertyConverter<TSerializedValue, TValue> valueConverter)
    {
        // Both converters must be non-null before their methods are bound below.
        Guard.ThrowIf.Argument.IsNull(valueConverter);
        Guard.ThrowIf.Argument.IsNull(keyConverter);

        // The converter methods are bound to delegates once, here. Every wrapper then reuses them,
        // FromSerializedValue going forward and ToSerializedValue going back.
        _keyConverter = new BidirectionalSingleValueConverter<TSerializedKey, TKey>(keyConverter.FromSerializedValue,
            keyConverter.ToSerializedValue);

        _valueConverter = new BidirectionalSingleValueConverter<TSerializedValue, TValue>(valueConverter.FromSerializedValue,
            valueConverter.ToSerializedValue);
    }

    /// <inheritdoc />
    public override IReadOnlyDictionary<TKey, TValue> FromSerializedValue(IReadOnlyDictionary<TSerializedKey, TSerializedValue> value)
    {
        // Nothing is converted here. The wrapper keeps a reference to the stored dictionary and
        // converts keys and values on each read.
        Guard.ThrowIf.Argument.IsNull(value);

        return new ReadOnlyDictionaryConvertingWrapper<TSerializedKey, TSerializedValue, TKey, TValue>(
            _keyConverter, _valueConverter, value);
    }

    /// <inheritdoc />
    public override IReadOnlyDictionary<TSerializedKey, TSerializedValue> ToSerializedValue(IReadOnlyDictionary<TKey, TValue> value)
    {
        Guard.ThrowIf.Argument.IsNull(value);

        // The reversed converters swap directions. The runtime dictionary is read through
        // ToSerializedValue, and serialized keys are mapped back through FromSerializedValue for
        // lookups.
        return new ReadOnlyDictionaryConvertingWrapper<TKey, TValue, TSerializedKey, TSerializedValue>(
            _keyConverter.ReverseConverter, _valueConverter.ReverseConverter, value);
    }
}
