namespace Eldeza.ModelsRepository.Implementation.FamilyFacades.SerializedAsDifferentTypePropertyConverters;

/// <summary>
/// A read-only dictionary which wraps underlying read-only dictionary and converts types of key and/or value.
/// </summary>
/// <typeparam name="TOriginalKey">Type of the original dictionary key.</typeparam>
/// <typeparam name="TOriginalValue">Type of the original dictionary value.</typeparam>
/// <typeparam name="TConvertedKey">Type of the converted dictionary key.</typeparam>
/// <typeparam name="TConvertedValue">Type of the converted dictionary value.</typeparam>
internal sealed class ReadOnlyDictionaryConvertingWrapper<TOriginalKey, TOriginalValue, TConvertedKey, TConvertedValue> :
    IReadOnlyDictionary<TConvertedKey, TConvertedValue>
{
    /// <summary>
    /// Keys go forward for Keys and enumeration and backward for ContainsKey, TryGetValue and the
    /// indexer.
    /// </summary>
    private readonly BidirectionalSingleValueConverter<TOriginalKey, TConvertedKey> _keyConverter;
    private readonly BidirectionalSingleValueConverter<TOriginalValue, TConvertedValue> _valueConverter;

    private readonly IReadOnlyDictionary<TOriginalKey, TOriginalValue> _originalDictionary;

    /// <summary>
    /// Initializes new instance of <see cref="ReadOnlyDictionaryConvertingWrapper{TOriginalKey,TOriginalValue,TConvertedKey,TConvertedValue}" />.
    /// </summary>
    /// <param name="keyConverter">Converter of the dictionary key.</param>
    /// <param name="valueConverter">Converter of the dictionary value.</param>
    /// <param name="originalDictionary">Original dictionary.</param>
    public ReadOnlyDictionaryConvertingWrapper(BidirectionalSingleValueConverter<TOriginalKey, TConvertedKey> keyConverter,
        BidirectionalSingleValueConverter<TOriginalValue, TConvertedValue> valueConverter,
        IReadOnlyDictionary<TOriginalKey, TOriginalValue> originalDictionary)
    {
        // The converters are structs and are not checked here, so a default converter fails only
        // on first use.
        Guard.ThrowIf.Argument.IsNull(originalDictionary);

        _originalDictionary = originalDictionary;

        _keyConverter = keyConverter;
        _valueConverter = valueConverter;
    }

    /// <inheritdoc />
    public IEnumerator<KeyValuePair<TConvertedKey, TConvertedValue>> GetEnumerator()
        => new ReadOnlyDictionaryConvertingWrapperEnumerator<TOriginalKey, TOriginalValue, TConvertedKey, TConvertedValue>(
            _keyConverter, _valueConverter, _originalDictionary.GetEnumerator());

    /// <inheritdoc />
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();

    /// <inheritdoc />
    public int Count => _originalDictionary.Count;

    /// <inheritdoc />
    public bool ContainsKey(TConvertedKey key)
    {
        // The lookup runs against the original dictionary. A key is found only if ConvertBack
        // yields a key that the original dictionary's comparer matches.
        var originalKey = _keyConverter.ConvertBack(key);

        return _originalDictionary.ContainsKey(originalKey);
    }

    /// <inheritdoc />
    public bool TryGetValue(TConvertedKey key, [System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out TConvertedValue value)
    {
        var originalKey = _keyConverter.ConvertBack(key);

        if (_originalDictionary.TryGetValue(originalKey, out var originalValue))
        {
            // Values are not cached; each successful lookup calls the value converter again.
            value = _valueConverter.Convert(originalValue);

            return true;
        }

        // On a miss the out value is default, as MaybeNullWhen(false) declares.
        value = default;

        return false;
    }

    /// <inheritdoc />
    public TConvertedValue this[TConvertedKey key]
    {
        get
        {
            // The value comes fresh from TryGetValue; a miss raises KeyNotFoundException instead
            // of returning default.
            if (!TryGetValue(key, out var cachedValue))
            {
                throw new KeyNotFoundException("Converted key is not present in underlying dictionary.");
            }
            return cachedValue;
        }
    }

    /// <inheritdoc />
    public IEnumerable<TConvertedKey> Keys => _originalDictionary.Keys.Select(key => _keyConverter.Convert(key));

    /// <inheritdoc />
    public IEnumerable<TConvertedValue> Values => _originalDictionary.Values.Select(value => _valueConverter.Convert(value));
}
