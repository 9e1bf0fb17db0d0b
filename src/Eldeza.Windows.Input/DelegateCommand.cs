using System;
using System.Windows.Input;

namespace Eldeza.Windows.Input;

/// <summary>
/// A command whose sole purpose is to relay its functionality to a delegate; it can always be executed.
/// </summary>
public sealed class DelegateCommand : ICommand
{
    private readonly Action<object?> _action;

    /// <summary>
    /// Creates a new command.
    /// </summary>
    /// <param name="action">The execution logic.</param>
    public DelegateCommand(Action<object?> action)
    {
        Guard.ThrowIf.Argument.IsNull(action);

        _action = action;
    }

    /// <inheritdoc/>
    public event EventHandler? CanExecuteChanged;

    /// <inheritdoc/>
    public bool CanExecute(object? parameter) => true;

    /// <inheritdoc/>
    public void Execute(object? parameter)
    {
        _action(parameter);
    }
}
