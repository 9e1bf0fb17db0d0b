/*
 * Binding converter that scales graph positions to pixels at ten pixels per unit, so position 3
 * becomes 30; a null value passes through as null.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Eldeza.Collaboration.Visualization;

internal sealed class PositionToPixelConverter : IValueConverter
{
    private const int PixelsInPositionUnit = 10;

    public object? Convert(object? value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is null)
            return null;

        // The value must be a boxed int, since the cast throws for any other type.
        return (int)value * PixelsInPositionUnit;
    }

    public object ConvertBack(object? value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
