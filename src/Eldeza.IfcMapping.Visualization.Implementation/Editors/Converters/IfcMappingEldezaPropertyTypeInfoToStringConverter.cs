/*
 * A one-way converter that returns an IfcMappingEldezaPropertyTypeInfo's DisplayName and an empty
 * string for anything else, including null. ConvertBack always throws NotSupportedException.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Eldeza.IfcMapping.Visualization.Implementation.Editors.Converters;

internal sealed class IfcMappingEldezaPropertyTypeInfoToStringConverter : IValueConverter
{
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        return value is IfcMappingEldezaPropertyTypeInfo info
                   ? info.DisplayName
                   : string.Empty;
    }

    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
