/*
 * Code-behind for the import dialog, bound to the given view model, with a handler that stops the
 * data grid from scrolling by itself.
 */
using System.Windows;
using System.Windows.Controls;
using Eldeza.CadConnectionPoints.Commands.ViewModels;

namespace Eldeza.CadConnectionPoints.Commands.View;

public sealed partial class ImportConnectionPointsWindow
{
    public ImportConnectionPointsWindow(IConcurrentImportConnectionPointsViewModel importConnectionPointViewModel)
    {
        Guard.ThrowIf.Argument.IsNull(importConnectionPointViewModel);
        DataContext = importConnectionPointViewModel;
        InitializeComponent();
    }

    private void DataGrid_RequestBringIntoView_NoAutoScroll(object sender, RequestBringIntoViewEventArgs e)
    {
        // Marking the request handled stops WPF from scrolling a row into view when it gains focus
        // or selection.
        e.Handled = true;
    }
}
