using System;
using System.Globalization;
using System.Windows.Data;

namespace Eldeza.Windows.Input;

/// <summary>
/// A converter to convert underlying value to <see cref="FormattedText"/> without any formatting.
/// </summary>
public sealed class ObjectToPlainFormattedTextConverter : IValueConverter
{
    private readonly IValueConverter _toStringConverter;

    /// <summary>
    /// Creates new instance with default converter to use.
    /// </summary>
    /// <param name="toStringConverter">Converter to convert underlying object to plain <see langword="string"/>.</param>
    public ObjectToPlainFormattedTextConverter(IValueConverter toStringConverter)
    {
        Guard.ThrowIf.Argument.IsNull(toStringConverter);

        _toStringConverter = toStringConverter;
    }

    /// <inheritdoc/>
    public object Convert(object value, Type targetType, object? parameter, CultureInfo culture)
    {
        Guard.ThrowIf.Argument.IsNull(culture);

        // The wrapped converter is asked for object as its target; any result that is not a
        // string, null included, becomes the empty text.
        return _toStringConverter.Convert(value, typeof(object), parameter, culture) is string text
            ? new FormattedText(text)
            : FormattedText.Empty;
    }

    /// <inheritdoc/>
    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        // One-way only; formatted text cannot be turned back into the source value.
        throw new NotSupportedException();
    }
}
