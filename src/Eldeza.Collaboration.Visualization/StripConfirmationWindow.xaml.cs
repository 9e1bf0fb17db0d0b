/*
 * Window whose DataContext is the given view model, set before InitializeComponent so bindings see
 * it.
 */
using System.Windows;

namespace Eldeza.Collaboration.Visualization;

public sealed partial class StripConfirmationWindow : Window
{
    internal StripConfirmationWindow(StripConfirmationViewModel viewModel)
    {
        Guard.ThrowIf.Argument.IsNull(viewModel, nameof(viewModel));

        DataContext = viewModel;

        InitializeComponent();
    }
}
