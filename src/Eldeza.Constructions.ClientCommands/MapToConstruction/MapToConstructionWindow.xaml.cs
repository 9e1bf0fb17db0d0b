using System;
using System.Windows;
using System.Windows.Threading;
using Eldeza.Constructions.ClientCommands.ObjectGroups;

namespace Eldeza.Constructions.ClientCommands.MapToConstruction
{
	public sealed partial class MapToConstructionWindow : Window
	{
		/// <summary>
		/// The window never grows past this share of the work area.
		/// </summary>
		private const double HeightLimitShareOfWorkArea = 2.0 / 3.0;

		/// <summary>
		/// Minimum height kept by the panes while the section is visible.
		/// </summary>
		private const double PanesFittingMinHeight = 300;

		/// <summary>
		/// DataContext is set before InitializeComponent so bindings resolve against the view model
		/// from the first pass.
		/// </summary>
		public MapToConstructionWindow(MapToConstructionViewModel viewModel)
		{
			Guard.ThrowIf.Argument.IsNull(viewModel, nameof(viewModel));

			DataContext = viewModel;
			InitializeComponent();

			Panes.MinHeight = PanesFittingMinHeight;
			// Caps the first layout at two thirds of the work area, e.g. 720 of a 1080 work area.
			LimitHeightToWorkArea();
		}

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			FitHeightToContent();
		}

		private void OnSectionVisibilityChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// Fitting is skipped before load, while hidden, and while minimised or maximised;
			// OnStateChanged fits again on the return to Normal.
			if (!IsLoaded || !IsVisible || WindowState != WindowState.Normal)
				return;

			FitHeightToContent();
		}

		/// <summary>
		/// Fitting again on returning to Normal keeps the window sized to its content.
		/// </summary>
		private void OnStateChanged(object sender, EventArgs e)
		{
			if (WindowState == WindowState.Normal)
				FitHeightToContent();
		}

		private void FitHeightToContent()
		{
			// A MinHeight left from an earlier fit would stop the window from shrinking to its new
			// content.
			ClearValue(MinHeightProperty);
			LimitHeightToWorkArea();
			// Panes get their minimum back so the content measures with at least 300 for them.
			Panes.MinHeight = PanesFittingMinHeight;

			SizeToContent = SizeToContent.Height;

			// The fitted height is kept once the layout has measured at the new size.
			Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(KeepFittedHeight));
		}

		private void LimitHeightToWorkArea()
		{
			MaxHeight = SystemParameters.WorkArea.Height * HeightLimitShareOfWorkArea;
		}

		private void KeepFittedHeight()
		{
			// Sizing goes back to manual so the user can resize, and the height cap is lifted
			// after the fit.
			SizeToContent = SizeToContent.Manual;
			ClearValue(MaxHeightProperty);

			// With the section shown, the minimum keeps 300 for the panes: e.g. window 600, panes
			// 400, minimum 600 - 400 + 300 = 500. Hidden, the fitted height itself is the minimum.
			MinHeight = Section.IsVisible
				? ActualHeight - Panes.ActualHeight + PanesFittingMinHeight
				: ActualHeight;

			// The panes' own minimum is cleared because the window minimum now holds it.
			Panes.ClearValue(MinHeightProperty);
		}
	}
}
