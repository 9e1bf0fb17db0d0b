using System;
using System.Windows.Input;

namespace Eldeza.Windows.Input;

/// <summary>
/// A command whose sole purpose is to relay its functionality to other
/// objects by invoking delegates.
/// </summary>
public sealed class RelayCommand : ICommandInvalidatable
{
    private readonly Predicate<object?> _canExecute;
    private readonly Action<object?> _execute;

    /// <summary>
    /// Creates a new command.
    /// </summary>
    /// <param name="canExecute">The execution status logic.</param>
    /// <param name="execute">The execution logic.</param>
    public RelayCommand(Predicate<object?> canExecute, Action<object?> execute)
    {
        Guard.ThrowIf.Argument.IsNull(execute);
        Guard.ThrowIf.Argument.IsNull(canExecute);

        _canExecute = canExecute;
        _execute = execute;
    }

    /// <inheritdoc/>
    public event EventHandler? CanExecuteChanged
    {
        // As AsyncRelayCommand: WPF re-queries CanExecute on CommandManager.RequerySuggested.
        add => CommandManager.RequerySuggested += value;
        remove => CommandManager.RequerySuggested -= value;
    }

    /// <inheritdoc/>
    public bool CanExecute(object? parameter)
    {
        return _canExecute(parameter);
    }

    /// <inheritdoc/>
    public void Execute(object? parameter)
    {
        _execute(parameter);
    }

    /// <inheritdoc/>
    public void Invalidate() => CommandManager.InvalidateRequerySuggested();
}
