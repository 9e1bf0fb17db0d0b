/*
 * Hands the bound formatted text to the shared helper that renders a name which may be empty.
 */
using System.Globalization;
using System.Windows.Data;
using Eldeza.Windows.Input;

namespace Eldeza.WPF.Controls.Converters;

internal sealed class PossiblyEmptyNameConverter : IValueConverter
{
	public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
	{
		// Any value that is not FormattedText, null included, fails this check and throws before
		// the helper runs.
		_ = Guard.ThrowIf.Variable.IsNull(value as FormattedText, "textValue");
		return PossiblyEmptyNameToFormattedTextHelper.PossiblyEmptyNameToFormattedText(value as FormattedText);
	}

	public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
	{
		throw new NotSupportedException();
	}
}
