/*
 * Converts between a nullable bool and an integer index for binding. true becomes 1, false becomes
 * 2, and null or any non-bool becomes 0. Back conversion maps 1 to true, 2 to false, and
 * everything else to null.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Eldeza.CadProjectDemo.Commands.ColorChanging;

internal sealed class NullableBoolToIntConverter: IValueConverter
{
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        return value is bool boolean ? boolean ? 1 : 2 : 0;
    }

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        return value is int integer ? integer switch { 1 => true, 2 => false, _ => null } : null;
    }
}
