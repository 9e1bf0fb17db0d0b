/*
 * Turns a collection of custom enum values into one delimited string for the tooltip. Allowed
 * values come first in allowed order, followed by any selected values that are not allowed, with
 * no outdated mark. Back conversion splits a string into new values.
 */
using Eldeza.PropertyPage.Interfaces;
using System.ComponentModel;
using System.Globalization;
using System.Text;
using System.Windows.Data;

namespace Eldeza.CommonValueObjects.Editors
{
    public sealed class CustomEnumCollectionToStringConverter : IValueConverter
	{
		private readonly IPropertyDescription _propertyDescription;
		private readonly string _delimiter;
		
		[Localizable(false)]
		public CustomEnumCollectionToStringConverter(IPropertyDescription propertyDescription, string delimiter)
		{
			Guard.ThrowIf.Argument.IsNull(propertyDescription, nameof(propertyDescription));
            Guard.ThrowIf.Argument.IsNull(delimiter, nameof(delimiter));
			_propertyDescription = propertyDescription;
			_delimiter = delimiter;
        }
		
		public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
		{
			// Returns null when the value is not a collection of custom enum values or when the
			// allowed values cannot be read.
			if (value is not IReadOnlyCollection<CustomEnumValue> values)
			{
				return null;
			}

			if (!_propertyDescription.TryCastRangeValidValues<CustomEnumValue>(out IEnumerable<CustomEnumValue>? allowedCustomEnumValues))
			{
				return null;
			}
            
			// Each allowed value removed from the set is written in allowed order. For example,
			// allowed [A, B, C] and value {C, X, A} give "A, C" followed by ", X".
			var remainingValues = values.ToHashSet();
			StringBuilder stringBuilder = new StringBuilder();
			foreach (CustomEnumValue allowedCustomEnumValue in allowedCustomEnumValues)
			{
				if (remainingValues.Remove(allowedCustomEnumValue))
				{
					stringBuilder.AddStringRepresentation(allowedCustomEnumValue, _delimiter);
				}
			}

			foreach (CustomEnumValue remainingValue in remainingValues)
			{
				stringBuilder.AddStringRepresentation(remainingValue, _delimiter);
			}

			return stringBuilder.ToString();
		}

		public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
		{
			if (value is not string @string)
			{
				return null;
			}
			
			// Empty pieces are dropped, and each remaining piece, including any outdated mark it
			// carries as text, becomes a new CustomEnumValue.
			return @string.Split(_delimiter, StringSplitOptions.RemoveEmptyEntries).Select(@string => new CustomEnumValue(@string)).ToList();
		}
	}
}
