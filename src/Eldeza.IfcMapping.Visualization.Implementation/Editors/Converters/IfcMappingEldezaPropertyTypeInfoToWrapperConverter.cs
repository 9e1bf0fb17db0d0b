/*
 * A two-way converter that pairs a property type info with display text and unwraps it again.
 * Convert returns null for non-type-info input. An empty info is wrapped with its normal text
 * without any check. Any other info is compared against the description's range valid values. If
 * that list can't be read as type infos, Convert returns null. A value outside the list is shown
 * as the invalid-type resource text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using Eldeza.PropertyPage.Interfaces;
using Eldeza.IfcMapping.Visualization.Resources;

namespace Eldeza.IfcMapping.Visualization.Implementation.Editors.Converters;

internal sealed class IfcMappingEldezaPropertyTypeInfoToWrapperConverter : IValueConverter
{
    /// <summary>
    /// Supplies the normal display text. It is injected, so the caller decides what the text is.
    /// </summary>
    private readonly IValueConverter _toStringConverter;
    private readonly IPropertyDescription _propertyDescription;

    public IfcMappingEldezaPropertyTypeInfoToWrapperConverter(IValueConverter toStringConverter, IPropertyDescription propertyDescription)
    {
        Guard.ThrowIf.Argument.IsNull(propertyDescription);
        Guard.ThrowIf.Argument.IsNull(toStringConverter);

        _toStringConverter = toStringConverter;
        _propertyDescription = propertyDescription;
    }

    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        if (!(value is IfcMappingEldezaPropertyTypeInfo actualValue))
            return null;

        // Uses the current culture rather than the culture argument, and expects a string back.
        var representation = (string)_toStringConverter.Convert(actualValue, typeof(string), null, CultureInfo.CurrentCulture);

        if (actualValue.IsEmpty)
            return new IfcMappingEldezaPropertyTypeInfoWrapper(actualValue, representation);

        // The valid values are read on every conversion, so changes to the range are picked up.
        if (!_propertyDescription.TryCastRangeValidValues(out IEnumerable<IfcMappingEldezaPropertyTypeInfo>? types))
            return null;

        // Contains uses default equality, so the value only counts as valid if it equals an entry
        // in the list.
        if (!types.Contains(actualValue))
            return new IfcMappingEldezaPropertyTypeInfoWrapper(actualValue, Strings.InvalidIfcPropertyType);

        return new IfcMappingEldezaPropertyTypeInfoWrapper(actualValue, representation);
    }

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        // Returns the wrapped value to the source and null for anything else.
        return value is IfcMappingEldezaPropertyTypeInfoWrapper wrapper
                   ? wrapper.Value
                   : null;
    }
}
