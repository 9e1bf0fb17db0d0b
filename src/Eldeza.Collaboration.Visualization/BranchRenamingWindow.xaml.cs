/*
 * Dialog for renaming a branch; its bindings read from the given view model.
 */
using System.Windows;

namespace Eldeza.Collaboration.Visualization;

/// <summary>
/// Логика взаимодействия для BranchRenamingWindow.xaml
/// </summary>
public sealed partial class BranchRenamingWindow
{
	internal BranchRenamingWindow( BranchRenameViewModel viewModel )
	{
		Guard.ThrowIf.Argument.IsNull( viewModel, nameof( viewModel ) );
		// The DataContext is set before InitializeComponent, so bindings find the view model as
		// the XAML loads.
		DataContext = viewModel;
		InitializeComponent();
	}
}
