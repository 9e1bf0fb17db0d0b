/*
 * A one-way converter that shows a wrapper's precomputed Representation and an empty string for
 * anything else. ConvertBack always throws NotSupportedException.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Eldeza.IfcMapping.Visualization.Implementation.Editors.Converters;

internal sealed class IfcMappingEldezaPropertyTypeInfoWrapperToStringConverter : IValueConverter
{
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        return value is IfcMappingEldezaPropertyTypeInfoWrapper wrapper
                   ? wrapper.Representation
                   : string.Empty;
    }

    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
