/*
 * Dialog for picking a trace product. It takes keyboard focus the first time its content is
 * rendered, and a double-click on a list item closes it with a true dialog result.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Eldeza.CadManualTraceRouting.Commands.ViewModels;

namespace Eldeza.CadManualTraceRouting.Commands.Views;

public sealed partial class SelectTraceWindow : Window
{
    private bool _shown;

    public SelectTraceWindow(ISelectTraceViewModel viewModel)
    {
        Guard.ThrowIf.Argument.IsNull(viewModel, nameof(viewModel));

        DataContext = viewModel;

        InitializeComponent();
    }

    protected override void OnContentRendered(EventArgs e)
    {
        Guard.ThrowIf.Argument.IsNull(e, nameof(e));

        base.OnContentRendered(e);

        // The flag limits focusing to the first render, so later renders leave focus where it is.
        if (_shown)
        {
            return;
        }

        _shown = true;

        Focus();
    }

    private void TraceProductsListBoxItem_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
        DialogResult = true;

        Close();
    }
}
