/*
 * Converts between the bound collection and the ArrayList the check combo box uses as its selected
 * values. Allowed values come first in allowed order, followed by the remaining selected ones.
 * Back conversion casts the control's list items to a List of custom enum values.
 */
using Eldeza.PropertyPage.Interfaces;
using System.Collections;
using System.Globalization;
using System.Windows.Data;

namespace Eldeza.CommonValueObjects.Editors
{
    public sealed class CustomEnumCollectionToValuesConverter : IValueConverter
	{
		private readonly IPropertyDescription _propertyDescription;

		public CustomEnumCollectionToValuesConverter(IPropertyDescription propertyDescription)
		{
			Guard.ThrowIf.Argument.IsNull(propertyDescription, nameof(propertyDescription));
            _propertyDescription = propertyDescription;
		}
		
		public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
		{
			if (value is not IReadOnlyCollection<CustomEnumValue> values)
			{
				return null;
			}

			if (!_propertyDescription.TryCastRangeValidValues<CustomEnumValue>(out IEnumerable<CustomEnumValue>? allowedCustomEnumValues))
			{
				return null;
			}

			// The set removes duplicates and lets each allowed value match once. With allowed [A,
			// B] and value {B, Z}, the result is B, then Z.
			var remainingValues = values.ToHashSet();
			ArrayList selectedValue = new();
			foreach (CustomEnumValue allowedCustomEnumValue in allowedCustomEnumValues)
			{
				if (remainingValues.Remove(allowedCustomEnumValue))
				{
					selectedValue.Add(allowedCustomEnumValue);
				}
			}

			foreach (CustomEnumValue remainingValue in remainingValues)
			{
				selectedValue.Add(remainingValue);
			}
			
			return selectedValue;
		}

		public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
		{
			// Null, a non-list value and an empty list all produce an empty list, so the source
			// never receives null.
			if (value is not IList values || values.Count == 0)
			{
				return new List<CustomEnumValue>();
			}

			// Cast throws InvalidCastException if an item is not a CustomEnumValue.
			return values.Cast<CustomEnumValue>().ToList();
		}
	}
}
