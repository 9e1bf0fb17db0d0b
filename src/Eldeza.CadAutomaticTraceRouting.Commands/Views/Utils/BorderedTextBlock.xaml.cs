/*
 * User control with a Text dependency property for its markup to display.
 */
using System.Windows;
using System.Windows.Controls;

namespace Eldeza.CadAutomaticTraceRouting.Commands.Views.Utils
{
	public sealed partial class BorderedTextBlock : UserControl
	{
		public BorderedTextBlock()
		{
			InitializeComponent();
		}

		public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
			nameof(Text),
			typeof(string),
			typeof(BorderedTextBlock),
			new PropertyMetadata(default(string))
		);

		public string Text
		{
			// An unset value, null by default, reads as an empty string, and the setter rejects
			// null, so Text never returns null.
			get => GetValue(TextProperty) as string ?? string.Empty;
			set
			{
				Guard.ThrowIf.Argument.IsNull(value);

				SetValue(TextProperty, value);
			}
		}
	}
}
