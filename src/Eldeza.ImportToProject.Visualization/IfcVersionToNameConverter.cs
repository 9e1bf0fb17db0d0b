using System;
using System.Globalization;
using System.Windows.Data;
using Eldeza.Localization;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ImportToProject.Visualization;

/// <summary>
/// One-way converter that shows the localized name of an IfcVersion value.
/// </summary>
internal sealed class IfcVersionToNameConverter : IValueConverter
{
	public object? Convert(
		object? value,
		Type?   targetType,
		object? parameter,
		CultureInfo? culture)
	{
		// Any value that is not an IfcVersion, including null, is shown as an empty string.
		if (value is not IfcVersion ifcVersion)
			return string.Empty;
		return _localizedEnumConverter.Convert(ifcVersion);
	}

	public object? ConvertBack(
		object? value,
		Type?   targetType,
		object? parameter,
		CultureInfo? culture)
	{
		// Display only: converting back is not supported.
		throw new NotSupportedException();
	}

	private readonly ConcurrentLocalizedEnumConverter<IfcVersion> _localizedEnumConverter = new();
}
