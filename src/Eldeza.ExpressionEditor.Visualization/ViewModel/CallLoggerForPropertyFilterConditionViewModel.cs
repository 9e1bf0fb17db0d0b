/*
 * Wraps one object that implements both IPropertyFilterConditionViewModel and
 * IDoubleClickCommandProvider, and passes every member call through to it. Around each call it
 * writes a debug entry with the arguments, then a debug entry with the result and the elapsed
 * milliseconds. If the call throws, it writes a warning with the exception and rethrows it. The
 * constructor casts the wrapped object to both interfaces and subscribes to its
 * ConditionSelectedForAdding event, which the wrapper then raises again with itself as sender.
 * Callers attach handlers to the wrapper's own event, and those add and remove calls are logged
 * like every other member.
 */
namespace Eldeza.ExpressionEditor.Visualization.ViewModel;

using System;
using System.Diagnostics;
using System.Text;
using System.Windows.Input;

using Eldeza.ExpressionEditor.Visualization.ViewModel;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.WPF.Controls;

using global::Prisarix.Common.Logging;

using Guard;

/// <summary>
/// DebuggerStepThrough keeps the debugger from stopping inside these forwarding members while
/// stepping.
/// </summary>
[DebuggerStepThrough]
[global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
internal sealed class CallLoggerForPropertyFilterConditionViewModel : IPropertyFilterConditionViewModel, IDoubleClickCommandProvider
{
    /// <summary>
    /// This is the same object as _item, cast to the second interface; only DoubleClickCommand
    /// reads through it.
    /// </summary>
    private readonly IDoubleClickCommandProvider _doubleClickCommandProvider;
    /// <summary>
    /// The wrapped view model that every member except DoubleClickCommand forwards to; it is
    /// assigned once in the constructor and never replaced.
    /// </summary>
    private readonly IPropertyFilterConditionViewModel _item;
    private readonly ILogger _logger;

    /// <summary>
    /// Backing store for the wrapper's own subscribers, kept apart from the wrapped object's event.
    /// Only the constructor's handler subscribes to the wrapped object's event.
    /// </summary>
    private event EventHandler? Eldeza_ExpressionEditor_Visualization_ViewModel_IPropertyFilterConditionViewModel_ConditionSelectedForAdding;

    /// <summary>
    /// Because this is an explicit interface implementation, handlers can only be attached through
    /// an IPropertyFilterConditionViewModel reference, never through the concrete wrapper type.
    /// </summary>
    event EventHandler IPropertyFilterConditionViewModel.ConditionSelectedForAdding
    {
        add
        {
            // The logged name refers to PropertyFilterConditionViewModel rather than this wrapper
            // class, and accessors use the add_/remove_/get_ prefixes.
            const string methodName = "Eldeza.ExpressionEditor.Visualization.ViewModel.PropertyFilterConditionViewModel.add_ConditionSelectedForAdding";
            var arguments = new StringBuilder();
            // A delegate formats as its type name, so a typical entry reads "System.EventHandler
            // value = System.EventHandler ". A null handler leaves the part after "=" empty.
            arguments.Append($"System.EventHandler value = {value} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopwatch = Stopwatch.StartNew();

            try
            {
                Eldeza_ExpressionEditor_Visualization_ViewModel_IPropertyFilterConditionViewModel_ConditionSelectedForAdding += value;
                // The stopwatch is stopped only on success; the timing covers just the forwarded
                // operation, not the opening log call.
                stopwatch.Stop();

                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                // Failures are logged at warning level only, with no return entry. The bare throw
                // rethrows the same exception and keeps its original stack trace.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }

        remove
        {
            const string methodName = "Eldeza.ExpressionEditor.Visualization.ViewModel.PropertyFilterConditionViewModel.remove_ConditionSelectedForAdding";
            var arguments = new StringBuilder();
            arguments.Append($"System.EventHandler value = {value} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopwatch = Stopwatch.StartNew();

            try
            {
                // Removing a handler that was never added is a no-op for a C# event and is still
                // logged as a normal return.
                Eldeza_ExpressionEditor_Visualization_ViewModel_IPropertyFilterConditionViewModel_ConditionSelectedForAdding -= value;
                stopwatch.Stop();

                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
    }

    /// <summary>
    /// Re-raises the wrapped object's event with the wrapper as sender and the original EventArgs
    /// unchanged. The null-conditional call skips raising when no handler is attached.
    /// </summary>
    private void Eldeza_ExpressionEditor_Visualization_ViewModel_IPropertyFilterConditionViewModel_EventHandler_ConditionSelectedForAdding(object? sender, EventArgs e)
    {
        Eldeza_ExpressionEditor_Visualization_ViewModel_IPropertyFilterConditionViewModel_ConditionSelectedForAdding?.Invoke(this, e);
    }

    /// <summary>
    /// Both casts need the same object to implement both interfaces; otherwise an
    /// InvalidCastException ends construction.
    /// </summary>
    internal CallLoggerForPropertyFilterConditionViewModel(object value, ILogger logger)
    {
        // The null check has to come before the casts: casting null succeeds, so without it the
        // failure would only surface as a null dereference at the event subscription.
        ThrowIf.Argument.IsNull(value, nameof(value));
        ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        _doubleClickCommandProvider = (IDoubleClickCommandProvider)value;
        _item = (IPropertyFilterConditionViewModel)value;
        // From this point the wrapped object's event reaches the wrapper's subscribers. The
        // wrapper never unsubscribes, so this link lasts as long as both objects are alive.
        _item.ConditionSelectedForAdding += Eldeza_ExpressionEditor_Visualization_ViewModel_IPropertyFilterConditionViewModel_EventHandler_ConditionSelectedForAdding;
    }

    public IFilterExpressionCondition GetCondition()
    {
        const string methodName = "Eldeza.ExpressionEditor.Visualization.ViewModel.PropertyFilterConditionViewModel.GetCondition";
        // With no parameters the builder stays empty, so the "is called" entry logs an empty
        // Arguments value.
        var arguments = new StringBuilder();

        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();

        try
        {
            var result = _item.GetCondition();
            stopwatch.Stop();

            // ElapsedMilliseconds is a whole-number count, so a call that took 0.8 ms logs 0 and
            // one that took 12.6 ms logs 12.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);

            return result;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    public string GetConditionStringRepresentation()
    {
        const string methodName = "Eldeza.ExpressionEditor.Visualization.ViewModel.PropertyFilterConditionViewModel.GetConditionStringRepresentation";
        var arguments = new StringBuilder();

        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();

        try
        {
            var result = _item.GetConditionStringRepresentation();
            stopwatch.Stop();

            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);

            return result;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    public ICommand DoubleClickCommand
    {
        get
        {
            const string methodName = "Eldeza.ExpressionEditor.Visualization.ViewModel.PropertyFilterConditionViewModel.get_DoubleClickCommand";
            var arguments = new StringBuilder();

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopwatch = Stopwatch.StartNew();

            try
            {
                // This getter reads the second interface field; it refers to the same object as
                // _item.
                var result = _doubleClickCommandProvider.DoubleClickCommand;
                stopwatch.Stop();

                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);

                return result;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
    }
    public ExpressionConditionId ConditionId
    {
        get
        {
            const string methodName = "Eldeza.ExpressionEditor.Visualization.ViewModel.PropertyFilterConditionViewModel.get_ConditionId";
            var arguments = new StringBuilder();

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopwatch = Stopwatch.StartNew();

            try
            {
                // This getter, like the remaining ones, returns the wrapped value as-is after
                // logging it, with no caching, so every read reaches the wrapped object again.
                var result = _item.ConditionId;
                stopwatch.Stop();

                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);

                return result;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
    }
    public DataValueFieldId PropertyId
    {
        get
        {
            const string methodName = "Eldeza.ExpressionEditor.Visualization.ViewModel.PropertyFilterConditionViewModel.get_PropertyId";
            var arguments = new StringBuilder();

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopwatch = Stopwatch.StartNew();

            try
            {
                var result = _item.PropertyId;
                stopwatch.Stop();

                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);

                return result;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
    }
    public IConcurrentFilterConditionPropertyGridViewModel PropertyGridViewModel
    {
        get
        {
            const string methodName = "Eldeza.ExpressionEditor.Visualization.ViewModel.PropertyFilterConditionViewModel.get_PropertyGridViewModel";
            var arguments = new StringBuilder();

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopwatch = Stopwatch.StartNew();

            try
            {
                var result = _item.PropertyGridViewModel;
                stopwatch.Stop();

                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);

                return result;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
    }
    public ICommand SelectForAddingConditionCommand
    {
        get
        {
            const string methodName = "Eldeza.ExpressionEditor.Visualization.ViewModel.PropertyFilterConditionViewModel.get_SelectForAddingConditionCommand";
            var arguments = new StringBuilder();

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopwatch = Stopwatch.StartNew();

            try
            {
                var result = _item.SelectForAddingConditionCommand;
                stopwatch.Stop();

                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);

                return result;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
    }
}
