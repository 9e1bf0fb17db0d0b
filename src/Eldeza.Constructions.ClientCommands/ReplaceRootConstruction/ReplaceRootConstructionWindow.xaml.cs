/*
 * Shows the replacement view model as the window's data context. OnLoaded stops sizing to content
 * and sets MinHeight to the height outside Panes plus 160, so an ActualHeight of 600 with Panes at
 * 400 gives 360, and then clears Panes' fixed height.
 */
#nullable enable
using System.Windows;
using System.Windows.Controls;

namespace Eldeza.Constructions.ClientCommands.ReplaceRootConstruction
{
	public sealed partial class ReplaceRootConstructionWindow : Window
	{
		/// <summary>Наименьшая высота панелей; ниже неё окно не сужается.</summary>
		private const double PanesMinHeight = 160;
		public ReplaceRootConstructionWindow(ReplaceRootConstructionViewModel viewModel)
		{
			Guard.ThrowIf.Argument.IsNull(viewModel, nameof(viewModel));
			this.DataContext = viewModel;
			this.InitializeComponent();
		}
		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			this.SizeToContent = SizeToContent.Manual;
			this.MinHeight = this.ActualHeight - this.Panes.ActualHeight + PanesMinHeight;
			this.Panes.ClearValue(HeightProperty);
		}
	}
}
