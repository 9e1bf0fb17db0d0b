/*
 * Code-behind for the IFC export parameters window: it rejects a null view model and sets it as
 * DataContext before InitializeComponent creates the XAML bindings.
 */
using System.Windows;
using System.Windows.Automation;
using Eldeza.Import.Commands;
using Eldeza.ImportToProject.Visualization.Resources;
using Eldeza.Windows.Input;

namespace Eldeza.ImportToProject.Visualization;

public sealed partial class IfcExportParametersWindow : Window
{
	public IfcExportParametersWindow(IConcurrentIfcExportParametersViewModel viewModel)
	{
		Guard.ThrowIf.Argument.IsNull(viewModel);
		DataContext = viewModel;
		InitializeComponent();
	}
}
