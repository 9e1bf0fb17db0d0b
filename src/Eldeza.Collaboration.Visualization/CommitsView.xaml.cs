/*
 * Hosts the commit list and binds it to the given view model; also handles the error panel's close
 * button.
 */
using System.Windows;
using System.Windows.Controls;

namespace Eldeza.Collaboration.Visualization;

/// <summary>
/// Логика взаимодействия для CommitsView.xaml
/// </summary>
public sealed partial class CommitsView
{
	public CommitsView( IConcurrentCommitsListViewModel commitsListViewModel )
	{
		Guard.ThrowIf.Argument.IsNull( commitsListViewModel, nameof( commitsListViewModel ) );
		DataContext = commitsListViewModel;
		InitializeComponent();
	}

	/// <summary>
	/// Hides the error panel by clearing the view model flag; it does nothing if the DataContext is
	/// no longer that view model.
	/// </summary>
	private void CloseErrorPanelButton_OnClick( object sender, RoutedEventArgs e )
	{
		if ( DataContext is IConcurrentCommitsListViewModel viewModel )
			viewModel.ErrorPanelIsVisible = false;
	}
}
