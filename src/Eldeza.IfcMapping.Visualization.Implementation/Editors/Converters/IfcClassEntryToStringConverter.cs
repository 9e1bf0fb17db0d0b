/*
 * A one-way converter that returns an IfcClassEntry's FullName and an empty string for anything
 * else, including null. ConvertBack always throws NotSupportedException.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Eldeza.IfcMapping.Visualization.Implementation.Editors.Converters;

internal sealed class IfcClassEntryToStringConverter : IValueConverter
{
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        return value is IfcClassEntry entry
                   ? entry.FullName
                   : string.Empty;
    }

    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
