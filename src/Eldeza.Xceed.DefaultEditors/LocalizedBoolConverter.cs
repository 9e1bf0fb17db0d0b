/*
 * Maps bool values to localized Yes and No strings and back through one dictionary. Convert
 * returns null for anything that is not a bool, and ConvertBack matches text exactly or throws.
 */
using Eldeza.PropertyPage.Interfaces;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;
using Eldeza.Xceed.DefaultEditors.Resources;

namespace Eldeza.Xceed.DefaultEditors
{
	public sealed class LocalizedBoolConverter : IValueConverter
	{
		public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
		{
			bool boolValue;
			if (value is bool valueIsBool)
			{
				boolValue = valueIsBool;
			}
			else
			{
				// A null value or any non-bool value gives null here instead of throwing.
				return null;
			}
			var result = _values[boolValue];
			return result;
		}

		public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
		{
			if (value is null)
			{
				return null;
			}

			foreach (var item in _values)
			{
				// The value is cast to string, so non-string input throws here, and the match is
				// ordinal and case-sensitive.
				if (((string)value).Equals(item.Value, StringComparison.Ordinal))
				{
					return item.Key;
				}
			}

			// Text that matches neither localized string is rejected with an exception.
			throw new NotSupportedException(value.ToString());
		}

		/// <summary>
		/// The strings are read once, when each converter instance is created.
		/// </summary>
		private readonly IReadOnlyDictionary<bool, string> _values = new Dictionary<bool, string>
		{
			{ true, Strings.Yes },
			{ false, Strings.No }
		};
	}
}
