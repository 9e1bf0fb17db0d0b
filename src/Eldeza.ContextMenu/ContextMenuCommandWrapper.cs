/*
 * Binds one command to a fixed selection so WPF can query and invoke it as an ICommand. CanExecute
 * remembers its last answer. Invalidate raises CanExecuteChanged only when a fresh evaluation
 * differs from that answer.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Eldeza.Infrastructure.Model.Exceptions;
using Eldeza.Windows.Input;
using Prisarix.Common.Guard;
using ICommand = System.Windows.Input.ICommand;
using System.Windows;

namespace Eldeza.ContextMenu;

internal sealed class ContextMenuCommandWrapper<T>:ICommandInvalidatable where T : class
{
    private readonly IReadOnlyList<T> _items;
    private readonly IContextMenuCommand<T> _menuCommand;
    private readonly IConcurrentExceptionLogger _exceptionLogger;
    /// <summary>
    /// Null until WPF first calls CanExecute, so the first Invalidate always raises
    /// CanExecuteChanged.
    /// </summary>
    private bool? _canExecuteCached;

    internal ContextMenuCommandWrapper(IReadOnlyList<T> items,IContextMenuCommand<T> menuCommand, IConcurrentExceptionLogger exceptionLogger)
    {
        Guard.ThrowIf.Argument.IsNull(items, nameof(items));
        Guard.ThrowIf.Argument.IsNull(menuCommand, nameof(menuCommand));
        Guard.ThrowIf.Argument.IsNull(exceptionLogger, nameof(exceptionLogger));

        _items = items;
        _menuCommand = menuCommand;
        _exceptionLogger = exceptionLogger;
    }

    #region ICommand interface implementation
    public bool CanExecute(object? parameter)
    {
        var canExecute = _menuCommand.CanExecute(_items);
        _canExecuteCached = canExecute;
        return canExecute;
    }

    /// <summary>
    /// Exceptions from an async void method cannot reach the caller, so failures are posted to the
    /// logger instead. A parameter that is not a Window yields a null parent.
    /// </summary>
    public async void Execute(object? parameter)
    {
        try
        {
            await _menuCommand.ExecuteAsync(_items, parameter as Window).ConfigureAwait(false);
        }
        catch (Exception exc)
        {
            _exceptionLogger.Post(exc, null);
        }
    }

    public event EventHandler? CanExecuteChanged;
    public void Invalidate()
    {
        var newCanExecute = _menuCommand.CanExecute(_items);
        if (newCanExecute != _canExecuteCached)
        {
            CanExecuteChanged?.Invoke(this,EventArgs.Empty);
        }
    }
    #endregion
}
