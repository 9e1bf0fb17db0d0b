/*
 * User control whose markup holds the variant sort buttons.
 */
using System.Windows.Controls;

namespace Eldeza.CadAutomaticTraceRouting.Commands.Views
{
	public sealed partial class SortAutomaticTraceVariantsButtonsPanel : UserControl
	{
		public SortAutomaticTraceVariantsButtonsPanel()
		{
			InitializeComponent();
		}
	}
}
