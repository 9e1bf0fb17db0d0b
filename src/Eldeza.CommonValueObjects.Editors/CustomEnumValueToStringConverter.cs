/*
 * One-way converter that shows a single custom enum value as text. The value gets the outdated
 * form when the description's allowed values do not contain it.
 */
using Eldeza.PropertyPage.Interfaces;
using System.Globalization;
using System.Windows.Data;

namespace Eldeza.CommonValueObjects.Editors
{
    internal sealed class CustomEnumValueToStringConverter : IValueConverter
    {
        private readonly IPropertyDescription _propertyDescription;

        public CustomEnumValueToStringConverter(IPropertyDescription propertyDescription)
        {
            Guard.ThrowIf.Argument.IsNull(propertyDescription, nameof(propertyDescription));
            _propertyDescription = propertyDescription;
        }

        public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            if (value is not CustomEnumValue customEnumValue)
            {
                return null;
            }

            // Null or empty value text yields null instead of an empty or outdated string.
            if (string.IsNullOrEmpty(customEnumValue.Value))
            {
                return null;
            }
            
            // Yields null if the allowed values cannot be read. With allowed [A, B], value C gets
            // the outdated form and A stays plain.
            return !_propertyDescription.TryCastRangeValidValues(out IEnumerable<CustomEnumValue>? customEnumValues)
                ? null
                : customEnumValue.ToStringRepresentation(isOutdated: !customEnumValues.Contains(customEnumValue));
        }

        public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            // One-way only; text cannot be turned back into a value here.
            throw new NotSupportedException();
        }
    }
}
