/*
 * Code-behind for the IFC import parameters window: it rejects a null view model and assigns it as
 * DataContext before the XAML is initialized.
 */
using System.Windows;
using Eldeza.Editor.Basic.Events.ProjectImport;
using Eldeza.ImportToProject.Visualization.Resources;
using Eldeza.Windows.Input;

namespace Eldeza.ImportToProject.Visualization;

public sealed partial class IfcImportParametersWindow : Window
{
	public IfcImportParametersWindow(IfcImportParametersViewModel viewModel)
	{
		Guard.ThrowIf.Argument.IsNull(viewModel);
		DataContext = viewModel;
		InitializeComponent();
	}
}
