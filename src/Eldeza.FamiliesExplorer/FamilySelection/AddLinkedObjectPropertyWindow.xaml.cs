namespace Eldeza.FamiliesExplorer.FamilySelection {
	using JetBrains.Annotations;
	using System.Windows;


	public sealed partial class AddLinkedObjectPropertyWindow : Window {
		/// <summary>
		/// The view model becomes the DataContext only after InitializeComponent has built the
		/// bindings.
		/// </summary>
		public AddLinkedObjectPropertyWindow(IAddLinkedObjectPropertyViewModel viewModel) {
			Guard.ThrowIf.Argument.IsNull(viewModel, nameof(viewModel));
			InitializeComponent();
			DataContext = viewModel;
		}

		/// <summary>
		/// Confirms the dialog; the caller reads the hierarchy's properties from the view model.
		/// </summary>
		private void OnOkClick(object sender, RoutedEventArgs e) {
			DialogResult = true;
		}
	}
}
