/*
 * Code-behind for the mapping-profile editor window. It routes the standard Copy, Paste and Delete
 * commands, plus two custom undo/redo commands, to commands on the view model. The view model is
 * set as DataContext and also kept in a field so the handlers can reach it. Each CanExecute
 * handler asks the matching view-model command. Each Executed handler checks again before running
 * it and marks the event handled only when it actually runs.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Eldeza.IfcMapping.Visualization.ViewModel;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.IfcMapping.Visualization.View;

public sealed partial class EditIfcMappingProfileWindow :
    Window
{
    /// <summary>
    /// Same object as DataContext; the command handlers read their commands from it.
    /// </summary>
    private readonly IConcurrentEditIfcMappingProfileViewModel _viewModel;
    /// <summary>
    /// Candidates for the Delete key, tried in the order they are listed.
    /// </summary>
    private readonly ConstantList<ICommand> _removeCommands;

    /// <summary>
    /// Bound to Ctrl+Shift+Z through its key gesture.
    /// </summary>
    private readonly ICommand _undoCommand =
        CreateCommand("Undo", Key.Z, ModifierKeys.Control | ModifierKeys.Shift);

    /// <summary>
    /// Bound to Ctrl+Shift+Y through its key gesture.
    /// </summary>
    private readonly ICommand _redoCommand =
        CreateCommand("Redo", Key.Y, ModifierKeys.Control | ModifierKeys.Shift);

    public EditIfcMappingProfileWindow(IConcurrentEditIfcMappingProfileViewModel viewModel)
    {
        Guard.ThrowIf.Argument.IsNull(viewModel, nameof(viewModel));

        InitializeComponent();

        DataContext = viewModel;

        _viewModel = viewModel;
        // The cast to ICommand fixes the element type of the list for the remaining items.
        _removeCommands = ConstantList.Create(
            (ICommand)_viewModel.RemoveFamilyFilterCommand,
            _viewModel.RemoveInstanceFilterCommand,
            _viewModel.RemoveClassTranslationRuleCommand,
            _viewModel.RemoveFamilyTranslationRuleCommand);

        // Window-level bindings, so these commands reach the handlers from any focused element
        // inside the window.
        CommandBindings.Add(
            new CommandBinding(
                ApplicationCommands.Copy,
                OnCopy,
                OnCanCopy));

        CommandBindings.Add(
            new CommandBinding(
                ApplicationCommands.Paste,
                OnPaste,
                OnCanPaste));

        CommandBindings.Add(
            new CommandBinding(
                ApplicationCommands.Delete,
                OnDelete,
                OnCanDelete));

        CommandBindings.Add(
            new CommandBinding(
                _undoCommand,
                OnUndo,
                OnCanUndo));

        CommandBindings.Add(
            new CommandBinding(
                _redoCommand,
                OnRedo,
                OnCanRedo));
    }

    private void OnCanCopy(
        object sender,
        CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = _viewModel.CopyTreeItemCommand.CanExecute(null);
    }

    private void OnCopy(
        object sender,
        ExecutedRoutedEventArgs e)
    {
        // The check runs again because state can change between CanExecute and Execute; if the
        // command can no longer run, the event is left unhandled.
        if (_viewModel.CopyTreeItemCommand.CanExecute(null))
        {
            _viewModel.CopyTreeItemCommand.Execute(null);
            e.Handled = true;
        }
    }

    private void OnCanPaste(
        object sender,
        CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = _viewModel.PasteTreeItemCommand.CanExecute(null);
    }

    private void OnPaste(
        object sender,
        ExecutedRoutedEventArgs e)
    {
        if (_viewModel.PasteTreeItemCommand.CanExecute(null))
        {
            _viewModel.PasteTreeItemCommand.Execute(null);
            e.Handled = true;
        }
    }

    private void OnCanUndo(
        object sender,
        CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = _viewModel.UndoCommand.CanExecute(null);
    }

    private void OnUndo(
        object sender,
        ExecutedRoutedEventArgs e)
    {
        if (_viewModel.UndoCommand.CanExecute(null))
        {
            _viewModel.UndoCommand.Execute(null);
            e.Handled = true;
        }
    }

    private void OnCanRedo(
        object sender,
        CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = _viewModel.RedoCommand.CanExecute(null);
    }

    private void OnRedo(
        object sender,
        ExecutedRoutedEventArgs e)
    {
        if (_viewModel.RedoCommand.CanExecute(null))
        {
            _viewModel.RedoCommand.Execute(null);
            e.Handled = true;
        }
    }

    private void OnCanDelete(
        object sender,
        CanExecuteRoutedEventArgs e)
    {
        // Delete is enabled when at least one remove command could run.
        e.CanExecute = _removeCommands.Any(static command => command.CanExecute(null));
    }

    private void OnDelete(
        object sender,
        ExecutedRoutedEventArgs e)
    {
        // Only the first command that can run is executed. For example, if both the
        // instance-filter and class-rule removals are possible, only the instance filter is
        // removed.
        foreach (var command in _removeCommands)
        {
            if (command.CanExecute(null))
            {
                command.Execute(null);
                e.Handled = true;
                // Returning here stops a single Delete press from removing items in several
                // categories.
                return;
            }
        }
    }

    /// <summary>
    /// Re-reads the tooltip binding each time the tooltip opens, so it shows current data. It does
    /// nothing when the sender is not a FrameworkElement or has no tooltip binding.
    /// </summary>
    private void OnPasteToolTipOpening(
        object sender,
        ToolTipEventArgs e)
    {
        if (sender is not FrameworkElement frameworkElement)
            return;

        frameworkElement
           .GetBindingExpression(ToolTipProperty)?
           .UpdateTarget();
    }

    /// <summary>
    /// Builds a RoutedCommand owned by this window type with exactly one key gesture; the binding
    /// in the constructor is what connects that gesture to a handler.
    /// </summary>
    private static ICommand CreateCommand(
        string name,
        Key key,
        ModifierKeys modifierKeys)
    {
        return new RoutedCommand(
            name,
            typeof(EditIfcMappingProfileWindow),
            new InputGestureCollection
            {
                new KeyGesture(key, modifierKeys)
            });
    }
}
