/*
 * Joins a name and an annotation into one formatted text, keeping each name part's own format and
 * setting the annotation after a space in italics.
 */
using System.Globalization;
using System.Windows.Data;
using Eldeza.Windows.Input;

namespace Eldeza.WPF.Controls.Converters;

internal sealed class NameWithAnnotationConverter : IMultiValueConverter
{
	public object Convert(object[] values, System.Type targetType, object parameter, CultureInfo culture)
	{
		Guard.ThrowIf.Argument.IsNull(values);
		// Exactly two values are needed, and both must be FormattedText or the checks below throw.
		Guard.ThrowIf.Argument.OutOfRange(values.Length, 2, 2, nameof(values));
		var name = values[0] as FormattedText;
		var annotation = values[1] as FormattedText;

		Guard.ThrowIf.Variable.IsNull(name);
		Guard.ThrowIf.Variable.IsNull(annotation);

		var builder = TextFormatter.CreateBuilder();
		foreach (var part in name.Parts)
		{
			_ = builder.AppendText(part.Text, part.Format);
		}

		// For example, name "Wall" with annotation "ext" gives "Wall ext" with "ext" in italics,
		// and the annotation's own formats are dropped; an empty annotation gives the name alone,
		// with no trailing space.
		if (!annotation.Parts.IsEmpty)
		{
			_ = builder.AppendText(" ", TextFormat.None);
			foreach (FormattedTextPart part in annotation.Parts)
			{
				_ = builder.AppendItalic(part.Text);
			}
		}

		return builder.Build();
	}

	public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter, CultureInfo culture)
	{
		throw new NotSupportedException();
	}
}
