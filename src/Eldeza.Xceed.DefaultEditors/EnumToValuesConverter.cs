/*
 * Converts between a bound list of excluded enum values and the list of values the check combo box
 * shows as selected. Convert returns every enum value not in the bound list, and ConvertBack turns
 * the control's selection back into the excluded values.
 */
using Eldeza.PropertyPage.Interfaces;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Eldeza.Xceed.DefaultEditors
{
	public sealed class EnumToValuesConverter<TEnum> : IValueConverter where TEnum : struct
	{
		public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
		{
			if (value is null)
			{
				return null;
			}

			var allEnumValues = (TEnum[])Enum.GetValues(typeof(TEnum));
			var allEnumValuesWithoutSelected = (IReadOnlyList<TEnum>)value;
			// A set gives constant-time lookups for each enum value checked in the filter below.
			var hiddenSet = new HashSet<TEnum>(allEnumValuesWithoutSelected);
			// return: ,-----------,
			// return: | One [x]   |
			// return: | Two [ ]   |
			// return: '-----------'
			return ArrayList.Adapter(allEnumValues.Where(v => !hiddenSet.Contains(v)).ToList());
		}

		public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
		{
			var allEnumValues = (TEnum[])Enum.GetValues(typeof(TEnum));
			// A non-list or null value counts as an empty selection, so every enum value is
			// returned as excluded. Example: with [One] selected, the result is [Two, Three].
			var visibleList = value as IList ?? new List<object>();
			var newLocalValue = allEnumValues.Where(v => !visibleList.Contains(v)).ToList();
			return newLocalValue;
		}
	}
}
