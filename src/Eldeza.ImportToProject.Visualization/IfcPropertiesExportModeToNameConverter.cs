/*
 * A one-way WPF converter that shows an IfcPropertiesExportMode as its localized name. Any other
 * value, null included, becomes an empty string.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Eldeza.IfcMapping;
using Eldeza.Localization;

namespace Eldeza.ImportToProject.Visualization;

internal sealed class IfcPropertiesExportModeToNameConverter : IValueConverter
{
	public object? Convert(
		object? value,
		Type?   targetType,
		object? parameter,
		CultureInfo? culture)
	{
		if (value is not IfcPropertiesExportMode mode)
			return string.Empty;
		return _localizedEnumConverter.Convert(mode);
	}

	public object? ConvertBack(
		object? value,
		Type?   targetType,
		object? parameter,
		CultureInfo? culture)
	{
		// Converting back is not supported, so bindings that use this converter must be one-way.
		throw new NotSupportedException();
	}

	private readonly ConcurrentLocalizedEnumConverter<IfcPropertiesExportMode> _localizedEnumConverter = new();
}
