/*
 * Converts between an unselected-values list and delimiter-joined text of the remaining enum
 * names, for use as the check combo box tooltip. Both directions work on the complement of the
 * list: Convert drops the listed values from all enum values, and ConvertBack drops the parsed
 * names.
 */
using Eldeza.PropertyPage.Interfaces;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Eldeza.Xceed.DefaultEditors
{
	public sealed class EnumToStringConverter<TEnum> : IValueConverter where TEnum : struct
	{
		public EnumToStringConverter(string delimiter)
		{
			Guard.ThrowIf.Argument.IsNull(delimiter, nameof(delimiter));
			_delimiter = delimiter;
		}

		public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
		{
			if (value is null)
			{
				return null;
			}

			var allEnumValues = ((TEnum[])Enum.GetValues(typeof(TEnum))).ToList();
			// The list holds the values that are excluded. Example: for members One, Two and Three
			// with [Three] given, removing it leaves One and Two, joined as "One, Two".
			var allEnumValuesWithoutSelected = (IReadOnlyList<TEnum>)value;
			for (int i = 0; i < allEnumValuesWithoutSelected.Count; i++)
			{
				allEnumValues.Remove(allEnumValuesWithoutSelected[i]);
			}

			// return: ,--------------,
			// return: | One, Two    |
			// return: '--------------'
			return string.Join(_delimiter, allEnumValues);
		}

		public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
		{
			if (value is null)
			{
				return null;
			}

			var unselectedValues = ((TEnum[])Enum.GetValues(typeof(TEnum))).ToList();
			// Example: "One, Two" splits into two names, and removing them from the full list
			// returns [Three]. Empty pieces are skipped.
			var selectedValuesToParse = ((string)value).Split(new[] { _delimiter }, StringSplitOptions.RemoveEmptyEntries);
			foreach (var selectedItem in selectedValuesToParse)
			{
				// Names that do not parse are ignored instead of throwing, so they remove nothing.
				if (Enum.TryParse<TEnum>(selectedItem, out var selectedItemTyped))
				{
					unselectedValues.Remove(selectedItemTyped);
				}
			}

			return unselectedValues;
		}

		private readonly string _delimiter;
	}
}
