/*
 * Dialog for setting the column sorting order, bound to the view model passed in. OK accepts the
 * dialog, and moving focus into a text box selects that box's item in the list.
 */
using System.Windows;
using System.Windows.Controls;
using Eldeza.TableView.Visualization.ViewModels;

namespace Eldeza.TableView.Visualization;

/// <summary>
/// Interaction logic for SetColumnsSortingOrderDialog.xaml
/// </summary>
[global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:Fields should be private", Justification = "<Pending>")]
public sealed partial class SetColumnsSortingOrderDialog : Window
{
    public SetColumnsSortingOrderDialog(ISetColumnsSortingOrderViewModel viewModel)
    {
        Guard.ThrowIf.Argument.IsNull(viewModel);

        // The view model is assigned before InitializeComponent, so bindings created from the XAML
        // see it immediately.
        DataContext = viewModel;
        InitializeComponent();
    }

    /// <summary>
    /// The OK button closes the dialog as accepted.
    /// </summary>
    private void OnOkClick(object sender, RoutedEventArgs e)
    {
        DialogResult = true;
    }

    private void OnIsKeyboardFocusWithinChanged(object sender, DependencyPropertyChangedEventArgs eventArgs)
    {
        if (sender is TextBox textBox)
        {
            // This runs on both focus gain and focus loss, so the row last touched stays selected.
            RangeValidValuesList.SelectedItem = textBox.DataContext;
        }
    }
}
