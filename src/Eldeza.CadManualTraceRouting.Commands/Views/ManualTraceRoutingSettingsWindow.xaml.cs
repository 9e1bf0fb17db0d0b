/*
 * Settings window for manual trace routing that uses the routing view model as its DataContext.
 * Its combo box handler treats the special new-product entry as a command rather than a value.
 * When that entry is chosen, the selection first moves to the first real product. Then, only if
 * the combo box is loaded and the window is shown, the view model is asked to open the trace
 * selection window, and this window is passed to it.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Eldeza.CadManualTraceRouting.Commands.ViewModels;
using Eldeza.Core;
using Eldeza.WPF.Controls.CadInteractiveWindowBase;

namespace Eldeza.CadManualTraceRouting.Commands.Views;

public sealed partial class ManualTraceRoutingSettingsWindow : CadInteractiveWindowBase
{
    internal ManualTraceRoutingSettingsWindow(IConcurrentManualTraceRoutingViewModel manualTraceRoutingViewModel, IConcurrentRootWindowHandleProvider handleProvider)
        : base(handleProvider)
    {
        Guard.ThrowIf.Argument.IsNull(manualTraceRoutingViewModel, nameof(manualTraceRoutingViewModel));
        Guard.ThrowIf.Argument.IsNull(handleProvider, nameof(handleProvider));

        InitializeComponent();

        DataContext = manualTraceRoutingViewModel;
    }

    private void ConstructiveComboBox_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        var comboBox = sender as ComboBox;

        if (comboBox == null)
        {
            return;
        }

        if (!Equals(comboBox.SelectedItem, TraceProductViewModel.NewProductSelection))
        {
            return;
        }

        // FirstOrDefault returns null when the list holds only the sentinel, and that leaves
        // nothing selected.
        comboBox.SelectedItem = comboBox.Items.OfType<TraceProductViewModel>().FirstOrDefault(traceProduct => !Equals(traceProduct, TraceProductViewModel.NewProductSelection));

        // A selection that lands on the sentinel while the window is loading or not yet shown only
        // resets the combo box and never opens the selection window.
        if (!comboBox.IsLoaded)
        {
            return;
        }

        if (!IsShown)
        {
            return;
        }

        ((IConcurrentManualTraceRoutingViewModel)DataContext).ShowTraceSelectWindow(this);
    }
}
