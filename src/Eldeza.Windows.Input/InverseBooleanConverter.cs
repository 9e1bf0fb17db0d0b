/*
 * Value converter that negates a boolean in both directions, since negation undoes itself.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Eldeza.Windows.Input
{
    /// <summary>
    /// Inverses nullable <see langword="bool"/> to nullable <see langword="bool"/>.
    /// </summary>
    public sealed class InverseBooleanConverter : IValueConverter
    {
        public object? Convert(object? value, Type targetType, object parameter, CultureInfo culture)
        {
            // Anything that is not a bool, including null, converts to null; true gives false.
            return (value as bool?) is { } b ? !b : null;
        }

        public object? ConvertBack(object? value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value as bool?) is { } b ? !b : null;
        }
    }
}
