using System.Globalization;
using System.Windows.Data;
using Eldeza.CommonValueObjects;

namespace Eldeza.WPF.Controls.Converters;

/// <summary>
/// Converter that converts from our Color to a Color.
/// </summary>
public sealed class ColorConverter : IValueConverter
{
	/// <summary>
	/// Converts a value.
	/// </summary>
	/// <param name="value">The data from source. Must be <see cref="Color" />.</param>
	/// <param name="targetType">The type for target.</param>
	/// <param name="parameter">The converter parameter. Not used.</param>
	/// <param name="culture">The culture.</param>
	/// <returns>Value in target type, or null in case of error.</returns>
	public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
	{
		// Non-Color input, including null, returns null.
		if (value is not Color color)
		{
			return default;
		}

		// FromArgb takes alpha first. For example, source channels A=128, R=255, G=0, B=0 give
		// FromArgb(128, 255, 0, 0).
		return System.Windows.Media.Color.FromArgb(color.Alpha, color.Red, color.Green, color.Blue);
	}

	/// <summary>
	/// Converts a value.
	/// </summary>
	/// <param name="value">The data from source. Must be <see cref="System.Windows.Media.Color"/>.</param>
	/// <param name="targetType">The type for target.</param>
	/// <param name="parameter">The converter parameter. Not used.</param>
	/// <param name="culture">The culture.</param>
	/// <returns>Value in target type, or null in case of error.</returns>
	public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
	{
		if (value is not System.Windows.Media.Color color)
		{
			return default;
		}

		// FromSRgb takes alpha last, so the same colour becomes FromSRgb(Prisarix.Kit, 0, 0, Eldeza.Geometry). A colour
		// picked on screen is never by layer.
		return Color.FromSRgb(color.R, color.G, color.B, color.A, isByLayer: false);
	}
}
