/*
 * Code-behind for the formula window that turns gestures in the dependencies cells into view model
 * calls. _expressionWasFocused records whether the expression box lost focus into Dependencies,
 * and a double-click passes that flag to AddDependencyToExpression. Delete runs
 * RemoveDependencyCommand when it can execute. Closing the window also closes the functions
 * window.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using Eldeza.PropertyPage.FormulaEditing.ViewModels;

namespace Eldeza.PropertyPage.FormulaEditing.Views;

/// <summary>
/// Interaction logic for FormulaFieldSettingWindow.xaml
/// </summary>
public sealed partial class FormulaFieldSettingWindow
{
    private readonly IConcurrentFormulaFieldSettingViewModel _viewModel;
    private bool _expressionWasFocused;

    public FormulaFieldSettingWindow(IConcurrentFormulaFieldSettingViewModel viewModel)
    {
        Guard.ThrowIf.Argument.IsNull(viewModel);
        DataContext = _viewModel = viewModel;
        InitializeComponent();
    }

    private void Expression_OnLostFocus(object sender, RoutedEventArgs e)
    {
        // True only when keyboard focus is now inside Dependencies; a null Dependencies gives
        // false.
        _expressionWasFocused = Dependencies?.IsKeyboardFocusWithin ?? false;
    }

    protected override void OnClosing(CancelEventArgs e)
    {
        Guard.ThrowIf.Argument.IsNull(e);
        _viewModel.CloseFunctionsWindow();
        base.OnClosing(e);
    }

    private void DependencyCell_OnPreviewLeftClick(object sender, MouseButtonEventArgs e)
    {
        // Cleared on each left click in a dependency cell, so only a later LostFocus from the
        // expression box can set it again.
        _expressionWasFocused = false;
    }

    private void DependencyCell_OnPreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
        _viewModel.AddDependencyToExpression(_expressionWasFocused);
        if (e is not null)
        {
            // Marking the event handled stops the double-click from being processed further.
            e.Handled = true;
        }
    }

    private void DependencyCell_OnPreviewKeyDown(object sender, KeyEventArgs e)
    {
        // Any other key, or Delete while the command cannot execute, is left unhandled and
        // continues on.
        if (e is { Key: Key.Delete } && _viewModel.RemoveDependencyCommand.CanExecute(null))
        {
            _viewModel.RemoveDependencyCommand.Execute(null);
            e.Handled = true;
        }
    }
}
