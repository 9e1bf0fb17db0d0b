/*
 * Code-behind for a WPF window that requires a user-defined layer removal view model and binds its
 * XAML to it.
 */
using Eldeza.CadLayers.Reactors.ViewModels;
using System.Windows;

namespace Eldeza.CadLayers.Reactors.Views;

public sealed partial class UserDefinedLayerRemoveWindow : Window
{
    internal UserDefinedLayerRemoveWindow(IUserDefinedLayerRemoveViewModel viewModel)
    {
        Guard.ThrowIf.Argument.IsNull(viewModel);

        InitializeComponent();

        DataContext = viewModel;
    }
}
