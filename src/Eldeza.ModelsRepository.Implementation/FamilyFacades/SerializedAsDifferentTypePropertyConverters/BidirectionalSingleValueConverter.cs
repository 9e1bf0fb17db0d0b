namespace Eldeza.ModelsRepository.Implementation.FamilyFacades.SerializedAsDifferentTypePropertyConverters;

/// <summary>
/// Converts single value of one type to single value of other type, and vice versa.
/// </summary>
internal readonly struct BidirectionalSingleValueConverter<TOriginal, TConverted>
{
    /// <summary>
    /// The two delegates are meant to be inverses; the wrappers use ConvertBack to map a runtime
    /// key to the stored key for lookups.
    /// </summary>
    private readonly Func<TOriginal, TConverted> _forwardConverter;
    private readonly Func<TConverted, TOriginal> _backwardConverter;

    /// <summary>
    /// Initializes new instance of <see cref="BidirectionalSingleValueConverter{TOriginal,TConverted}" />.
    /// </summary>
    /// <param name="forwardConverter">Vale converter performing forward conversion.</param>
    /// <param name="backwardConverter">Value converter performing backward conversion.</param>
    public BidirectionalSingleValueConverter(
        Func<TOriginal, TConverted> forwardConverter, Func<TConverted, TOriginal> backwardConverter)
    {
        // Both delegates are required. A default instance of this struct skips the constructor,
        // though, so its Convert and ConvertBack throw NullReferenceException.
        Guard.ThrowIf.Argument.IsNull(backwardConverter);
        Guard.ThrowIf.Argument.IsNull(forwardConverter);

        _forwardConverter = forwardConverter;
        _backwardConverter = backwardConverter;
    }

    /// <summary>
    /// Converts original value in converted value.
    /// </summary>
    /// <param name="value">Original value to be converted.</param>
    /// <returns>Converted value.</returns>
    public TConverted Convert(TOriginal value) => _forwardConverter(value);

    /// <summary>
    /// Converts converted value to original value.
    /// </summary>
    /// <param name="value">Converted value to be converted to original value.</param>
    /// <returns>Value converted to original type.</returns>
    public TOriginal ConvertBack(TConverted value) => _backwardConverter(value);

    /// <summary>
    /// Returns reverse converter for this instance.
    /// </summary>
    public BidirectionalSingleValueConverter<TConverted, TOriginal> ReverseConverter => new(_backwardConverter, _forwardConverter);
}
