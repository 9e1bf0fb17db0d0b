/*
 * Code-behind for the mismatch notification window; it takes the view model as its data context
 * and closes on any key press.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace Eldeza.CadProjectDemo.Commands.Leaders.NotificationWindow;

internal sealed partial class OptionMismatchesNotificationWindow : Window
{
    public OptionMismatchesNotificationWindow(OptionMismatchesNotificationViewModel viewModel)
    {
        Guard.ThrowIf.Argument.IsNull(viewModel);

        this.InitializeComponent();
        this.DataContext = viewModel;
    }

    private void OnAnyKeyDown(Object sender, KeyEventArgs e) => this.Close();
}
