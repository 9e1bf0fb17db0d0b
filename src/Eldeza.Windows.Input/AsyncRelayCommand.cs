using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Eldeza.Windows.Input;

/// <summary>
/// A command whose sole purpose is to relay its functionality to other
/// objects by invoking delegates. The default return value for the CanExecute
/// method is 'true'.
/// </summary>
public sealed class AsyncRelayCommand : ICommand
{
    private readonly Predicate<object?> _canExecute;
    private readonly Func<object?, Task> _execute;

    /// <summary>
    /// Creates a new command.
    /// </summary>
    /// <param name="canExecute">The execution status logic.</param>
    /// <param name="execute">The execution logic.</param>
    public AsyncRelayCommand(Predicate<object?> canExecute, Func<object?, Task> execute)
    {
        Guard.ThrowIf.Argument.IsNull(execute);
        Guard.ThrowIf.Argument.IsNull(canExecute);

        _canExecute = canExecute;
        _execute = execute;
    }

    /// <inheritdoc/>
    public event EventHandler? CanExecuteChanged
    {
        // CanExecuteChanged is routed through CommandManager.RequerySuggested, so WPF re-queries
        // CanExecute on its own triggers and this command never raises the event itself.
        add => CommandManager.RequerySuggested += value;
        remove => CommandManager.RequerySuggested -= value;
    }

    /// <inheritdoc/>
    public bool CanExecute(object? parameter)
    {
        return _canExecute(parameter);
    }

    /// <inheritdoc/>
    public async void Execute(object? parameter)
    {
        // ConfigureAwait(true) resumes on the captured context, usually the UI thread; an
        // exception from the delegate escapes this async void method and is not observed by the
        // caller.
        await _execute(parameter).ConfigureAwait(true);
    }
}
