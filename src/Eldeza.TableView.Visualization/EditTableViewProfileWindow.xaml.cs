/*
 * Code-behind for the profile editing window: it rejects a null view model, loads the XAML, then
 * binds the view model as DataContext.
 */
using Eldeza.TableView.Visualization.ViewModels;
using Guard;
using System.Windows;

namespace Eldeza.TableView.Visualization;

public sealed partial class EditTableViewProfileWindow : Window
{
    public EditTableViewProfileWindow(IConcurrentEditTableViewProfileViewModel viewModel)
    {
        ThrowIf.Argument.IsNull(viewModel,nameof(viewModel));

        InitializeComponent();

        DataContext = viewModel;
    }
}
