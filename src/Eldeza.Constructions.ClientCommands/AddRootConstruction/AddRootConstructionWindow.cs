/*
 * WPF window for choosing the root construction, bound to the view model passed in; the OK button
 * closes it with a true dialog result.
 */
using System.Windows;
using Guard;

namespace Eldeza.Constructions.ClientCommands.AddRootConstruction;

public sealed partial class AddRootConstructionWindow
{
#nullable disable
	public AddRootConstructionWindow(IConcurrentInsertRootConstructionViewModel viewModel)
	{
		ThrowIf.Argument.IsNull(viewModel);

		// This is set before InitializeComponent so that bindings declared in XAML resolve against
		// the view model as soon as they are created.
		DataContext = viewModel;

		InitializeComponent();
	}

	/// <summary>
	/// Confirms the dialog: ShowDialog returns true.
	/// </summary>
	private void OnOkClick(object sender, RoutedEventArgs e) => DialogResult = true;
#nullable enable
}
