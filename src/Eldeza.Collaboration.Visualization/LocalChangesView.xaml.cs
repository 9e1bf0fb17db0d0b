/*
 * Hosts the local-changes view, setting the view model as DataContext before InitializeComponent
 * so that bindings resolve against it while the markup loads.
 */
using System.Windows;
using System.Windows.Controls;

namespace Eldeza.Collaboration.Visualization;

public sealed partial class LocalChangesView : UserControl
{
    public LocalChangesView(IConcurrentLocalChangesViewModel viewModel)
    {
        Guard.ThrowIf.Argument.IsNull(viewModel, nameof(viewModel));

        DataContext = viewModel;

        InitializeComponent();
    }
}
