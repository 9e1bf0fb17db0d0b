/*
 * Code-behind for a user control defined by its markup.
 */
using System.Windows.Controls;

namespace Eldeza.CadAutomaticTraceRouting.Commands.Views.Utils
{
	public sealed partial class VerticalSeparator : UserControl
	{
		public VerticalSeparator()
		{
			InitializeComponent();
		}
	}
}
