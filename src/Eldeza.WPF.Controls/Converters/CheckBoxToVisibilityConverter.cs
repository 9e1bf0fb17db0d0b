/*
 * Shows an element only when the bound value implements IIsCheckedProvider and collapses it
 * otherwise, including for null; converting back is not supported.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Eldeza.WPF.Controls.Converters;

internal sealed class CheckBoxToVisibilityConverter : IValueConverter
{
	public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
	{
		return (value is IIsCheckedProvider) ? Visibility.Visible : Visibility.Collapsed;
	}

	public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
	{
		throw new NotSupportedException();
	}
}
