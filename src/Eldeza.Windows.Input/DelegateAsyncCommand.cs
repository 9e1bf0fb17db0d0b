using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Eldeza.Windows.Input;

/// <summary>
/// A command whose sole purpose is to relay its functionality to an async delegate.
/// </summary>
public sealed class DelegateAsyncCommand : ICommand
{
    private readonly Func<object?, Task> _function;
    private readonly bool _allowReentrancy;
    private bool _canExecute = true;

    /// <summary>
    /// Creates a new asynchronous command.
    /// </summary>
    /// <param name="function">The async function to be invoked</param>
    /// <param name="allowReentrancy">If <see langword="true"/>, the command will be executed many times in parallel.
    /// By default only one instance of the operation is run at a time.</param>
    public DelegateAsyncCommand(Func<object?, Task> function, bool allowReentrancy = false)
    {
        Guard.ThrowIf.Argument.IsNull(function);

        _function = function;
        _allowReentrancy = allowReentrancy;
    }

    /// <inheritdoc/>
    public event EventHandler? CanExecuteChanged;

    /// <inheritdoc/>
    public bool CanExecute(object? parameter)
    {
        return _canExecute;
    }

    /// <inheritdoc/>
    public async void Execute(object? parameter)
    {
        // Guards against calls that skip CanExecute while a non-reentrant run is still pending.
        if (!_canExecute)
        {
            return;
        }

        if (!_allowReentrancy)
        {
            // Disabling the command before the delegate starts means a second click during the
            // await is ignored and bound controls grey out.
            _canExecute = false;
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        try
        {
            Task task = _function(parameter);
            // A delegate that returns null instead of a Task throws here, and the finally block
            // still re-enables the command.
            Guard.ThrowIf.Variable.IsNull(task);
            await task.ConfigureAwait(true);
        }
        finally
        {
            // Re-enabling in finally makes the command usable again even when the delegate throws.
            if (!_allowReentrancy)
            {
                _canExecute = true;
                CanExecuteChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
