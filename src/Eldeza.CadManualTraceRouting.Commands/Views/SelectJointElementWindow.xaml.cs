/*
 * Window for choosing a joint element. Its view model is assigned to DataContext before
 * InitializeComponent builds the XAML content.
 */
using System.Windows;
using Eldeza.CadManualTraceRouting.Commands.ViewModels;

namespace Eldeza.CadManualTraceRouting.Commands.Views;

public sealed partial class SelectJointElementWindow : Window
{
    public SelectJointElementWindow(SelectJointElementViewModel selectJointElementViewModel)
    {
        Guard.ThrowIf.Argument.IsNull(selectJointElementViewModel, nameof(selectJointElementViewModel));

        DataContext = selectJointElementViewModel;

        InitializeComponent();
    }
}
