/*
 * Wraps one object that implements IPropertyFilterExpressionViewModel, IDataErrorInfo and
 * INotifyPropertyChanged, and forwards every member to it. Each call writes a debug entry with the
 * method name and arguments, then one with the return value, if any, and the elapsed milliseconds.
 * A call that throws writes a warning and rethrows the same exception. The constructor casts the
 * wrapped object to all three interfaces and subscribes to its PropertyChanged and
 * ExpressionChanged events. When either event fires, the wrapper raises its own copy with itself
 * as sender, so listeners that attached to the wrapper receive notifications that name the wrapper
 * rather than the wrapped object.
 */
namespace Eldeza.ExpressionEditor.Visualization.ViewModel;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;
using System.Windows.Input;

using Eldeza.ExpressionEditor.Visualization.Substring;
using Eldeza.ExpressionEditor.Visualization.ViewModel;
using Eldeza.ModelsRepository.DataProvider;

using global::Prisarix.Collections.WriteProtected.Constant.List;
using global::Prisarix.Common.Logging;

using Guard;

/// <summary>
/// DebuggerStepThrough keeps the debugger from stopping inside these forwarding members while
/// stepping.
/// </summary>
[DebuggerStepThrough]
[global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
internal sealed class CallLoggerForPropertyFilterExpressionViewModel : IPropertyFilterExpressionViewModel, IDataErrorInfo, INotifyPropertyChanged
{
    /// <summary>
    /// This field holds the wrapped object typed as IDataErrorInfo; only Error and the indexer read
    /// through it.
    /// </summary>
    private readonly IDataErrorInfo _item;
    /// <summary>
    /// Same wrapped object again, used only in the constructor to subscribe to PropertyChanged.
    /// </summary>
    private readonly INotifyPropertyChanged _notifyPropertyChanged;
    /// <summary>
    /// The wrapped object typed as the expression view model; every member except Error and the
    /// indexer forwards here.
    /// </summary>
    private readonly IPropertyFilterExpressionViewModel _item1;
    private readonly ILogger _logger;

    /// <summary>
    /// Holds the handlers attached to the wrapper's PropertyChanged. The wrapped object's own
    /// PropertyChanged is subscribed to only by the constructor's handler.
    /// </summary>
    private event PropertyChangedEventHandler? System_ComponentModel_INotifyPropertyChanged_PropertyChanged;

    /// <summary>
    /// Because this is an explicit interface implementation, handlers attach through an
    /// INotifyPropertyChanged reference. Data-binding code that subscribes to PropertyChanged does
    /// so through that interface.
    /// </summary>
    event PropertyChangedEventHandler? INotifyPropertyChanged.PropertyChanged
    {
        add
        {
            const string methodName = "Eldeza.ExpressionEditor.Visualization.ViewModel.PropertyFilterExpressionViewModel.add_PropertyChanged";
            var arguments = new StringBuilder();
            // A delegate formats as its type name, so this part reads
            // "System.ComponentModel.PropertyChangedEventHandler? value =
            // System.ComponentModel.PropertyChangedEventHandler ". A null handler leaves the part
            // after "=" empty.
            arguments.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopwatch = Stopwatch.StartNew();

            try
            {
                System_ComponentModel_INotifyPropertyChanged_PropertyChanged += value;
                stopwatch.Stop();

                // Adding and removing handlers produce a return entry with no value, only the
                // elapsed time.
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                // Any exception from the accessor is logged at warning level and rethrown
                // unchanged; no return entry is written on that path.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }

        remove
        {
            const string methodName = "Eldeza.ExpressionEditor.Visualization.ViewModel.PropertyFilterExpressionViewModel.remove_PropertyChanged";
            var arguments = new StringBuilder();
            arguments.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopwatch = Stopwatch.StartNew();

            try
            {
                System_ComponentModel_INotifyPropertyChanged_PropertyChanged -= value;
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
    /// Passes the same PropertyChangedEventArgs through, so PropertyName is unchanged and only the
    /// sender becomes the wrapper. With no subscribers the null-conditional call does nothing.
    /// </summary>
    private void System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        System_ComponentModel_INotifyPropertyChanged_PropertyChanged?.Invoke(this, e);
    }

    /// <summary>
    /// Holds the handlers attached to the wrapper's ExpressionChanged, kept apart from the wrapped
    /// object's event in the same way as PropertyChanged.
    /// </summary>
    private event EventHandler? Eldeza_ExpressionEditor_Visualization_ViewModel_IPropertyFilterExpressionViewModel_ExpressionChanged;

    /// <summary>
    /// This event is declared non-nullable while the backing field is nullable, so assigning null
    /// does not raise an error here; a null handler is still logged and leaves the list unchanged.
    /// </summary>
    event EventHandler IPropertyFilterExpressionViewModel.ExpressionChanged
    {
        add
        {
            const string methodName = "Eldeza.ExpressionEditor.Visualization.ViewModel.PropertyFilterExpressionViewModel.add_ExpressionChanged";
            var arguments = new StringBuilder();
            arguments.Append($"System.EventHandler value = {value} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopwatch = Stopwatch.StartNew();

            try
            {
                Eldeza_ExpressionEditor_Visualization_ViewModel_IPropertyFilterExpressionViewModel_ExpressionChanged += value;
                stopwatch.Stop();

                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }

        remove
        {
            const string methodName = "Eldeza.ExpressionEditor.Visualization.ViewModel.PropertyFilterExpressionViewModel.remove_ExpressionChanged";
            var arguments = new StringBuilder();
            arguments.Append($"System.EventHandler value = {value} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopwatch = Stopwatch.StartNew();

            try
            {
                Eldeza_ExpressionEditor_Visualization_ViewModel_IPropertyFilterExpressionViewModel_ExpressionChanged -= value;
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
    /// Re-raises ExpressionChanged with the wrapper as sender and the original EventArgs. The
    /// ExpressionIsChanged call can therefore come back to the wrapper's subscribers through this
    /// handler, if the wrapped object raises the event.
    /// </summary>
    private void Eldeza_ExpressionEditor_Visualization_ViewModel_IPropertyFilterExpressionViewModel_EventHandler_ExpressionChanged(object? sender, EventArgs e)
    {
        Eldeza_ExpressionEditor_Visualization_ViewModel_IPropertyFilterExpressionViewModel_ExpressionChanged?.Invoke(this, e);
    }

    /// <summary>
    /// The wrapped object must implement all three interfaces, or one of the casts throws
    /// InvalidCastException and the wrapper is never built.
    /// </summary>
    internal CallLoggerForPropertyFilterExpressionViewModel(object value, ILogger logger)
    {
        // The null check must run first: casting null would succeed, and the failure would only
        // appear later when an event is subscribed.
        ThrowIf.Argument.IsNull(value, nameof(value));
        ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        _item = (IDataErrorInfo)value;
        _notifyPropertyChanged = (INotifyPropertyChanged)value;
        _item1 = (IPropertyFilterExpressionViewModel)value;
        // Both subscriptions are made once and never removed, so from here on both wrapped events
        // are relayed to the wrapper's subscribers for the rest of the objects' lifetimes.
        _notifyPropertyChanged.PropertyChanged += System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged;
        _item1.ExpressionChanged += Eldeza_ExpressionEditor_Visualization_ViewModel_IPropertyFilterExpressionViewModel_EventHandler_ExpressionChanged;
    }

    public void ExpressionIsChanged()
    {
        const string methodName = "Eldeza.ExpressionEditor.Visualization.ViewModel.PropertyFilterExpressionViewModel.ExpressionIsChanged";
        // There are no parameters, so the arguments text is empty.
        var arguments = new StringBuilder();

        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();

        try
        {
            _item1.ExpressionIsChanged();
            stopwatch.Stop();

            // For void methods the return entry carries only the elapsed time, in whole
            // milliseconds; a call under 1 ms is logged as 0.
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    public void SaveExpression(ConstantList<IEditorPropertyFilterExpressionSubstring> substrings, bool invalidSubstringsAreMet)
    {
        const string methodName = "Eldeza.ExpressionEditor.Visualization.ViewModel.PropertyFilterExpressionViewModel.SaveExpression";
        var arguments = new StringBuilder();
        // The list is formatted through its ToString, so the logged text depends on that type's
        // formatting, not on the individual substrings.
        arguments.Append($"Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.ExpressionEditor.Visualization.Substring.IEditorPropertyFilterExpressionSubstring> substrings = {substrings} ");
        // A bool formats as True or False, for example "bool invalidSubstringsAreMet = True ".
        arguments.Append($"bool invalidSubstringsAreMet = {invalidSubstringsAreMet} ");

        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();

        try
        {
            // Both arguments go to the wrapped object exactly as received; the wrapper does no
            // checking of its own.
            _item1.SaveExpression(substrings, invalidSubstringsAreMet);
            stopwatch.Stop();

            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    public string Error
    {
        get
        {
            const string methodName = "Eldeza.ExpressionEditor.Visualization.ViewModel.PropertyFilterExpressionViewModel.get_Error";
            var arguments = new StringBuilder();

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopwatch = Stopwatch.StartNew();

            try
            {
                // Error and the indexer read through the IDataErrorInfo field, which refers to the
                // same object as _item1.
                var result = _item.Error;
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
    public string this[string columnName]
    {
        get
        {
            // The indexer is logged as get_Item, the accessor name C# gives to an indexer by
            // default.
            const string methodName = "Eldeza.ExpressionEditor.Visualization.ViewModel.PropertyFilterExpressionViewModel.get_Item";
            var arguments = new StringBuilder();
            // A null columnName interpolates as an empty string, so the entry ends in "= " with
            // nothing after it.
            arguments.Append($"string columnName = {columnName} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopwatch = Stopwatch.StartNew();

            try
            {
                // The column name is passed to the wrapped object unchanged, and the wrapper
                // returns its result unchanged, whatever that is.
                var result = _item[columnName];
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
    public IPropertyFilterConditionsViewModel ConditionsViewModel
    {
        get
        {
            const string methodName = "Eldeza.ExpressionEditor.Visualization.ViewModel.PropertyFilterExpressionViewModel.get_ConditionsViewModel";
            var arguments = new StringBuilder();

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopwatch = Stopwatch.StartNew();

            try
            {
                var result = _item1.ConditionsViewModel;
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
    public EditorPropertyFilterExpression Expression
    {
        get
        {
            const string methodName = "Eldeza.ExpressionEditor.Visualization.ViewModel.PropertyFilterExpressionViewModel.get_Expression";
            var arguments = new StringBuilder();

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopwatch = Stopwatch.StartNew();

            try
            {
                var result = _item1.Expression;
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
    public IEnumerable<IExpressionSubstring> ExpressionSubstrings
    {
        get
        {
            const string methodName = "Eldeza.ExpressionEditor.Visualization.ViewModel.PropertyFilterExpressionViewModel.get_ExpressionSubstrings";
            var arguments = new StringBuilder();

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopwatch = Stopwatch.StartNew();

            try
            {
                // The sequence is returned without enumerating it. The logged value is the
                // sequence object's ToString, and any work to produce items happens later, outside
                // the timed section.
                var result = _item1.ExpressionSubstrings;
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
    public bool IsExpressionValid
    {
        get
        {
            const string methodName = "Eldeza.ExpressionEditor.Visualization.ViewModel.PropertyFilterExpressionViewModel.get_IsExpressionValid";
            var arguments = new StringBuilder();

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopwatch = Stopwatch.StartNew();

            try
            {
                var result = _item1.IsExpressionValid;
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
        set
        {
            const string methodName = "Eldeza.ExpressionEditor.Visualization.ViewModel.PropertyFilterExpressionViewModel.set_IsExpressionValid";
            var arguments = new StringBuilder();
            // The setter logs the incoming value. Its return entry has no value, only the elapsed
            // time.
            arguments.Append($"bool value = {value} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopwatch = Stopwatch.StartNew();

            try
            {
                // The wrapped object decides what follows from the assignment; any PropertyChanged
                // it raises reaches wrapper subscribers through the relay handler.
                _item1.IsExpressionValid = value;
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
    public string HelpText
    {
        get
        {
            const string methodName = "Eldeza.ExpressionEditor.Visualization.ViewModel.PropertyFilterExpressionViewModel.get_HelpText";
            var arguments = new StringBuilder();

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopwatch = Stopwatch.StartNew();

            try
            {
                var result = _item1.HelpText;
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
    public ICommand CheckExpressionCommand
    {
        get
        {
            const string methodName = "Eldeza.ExpressionEditor.Visualization.ViewModel.PropertyFilterExpressionViewModel.get_CheckExpressionCommand";
            var arguments = new StringBuilder();

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopwatch = Stopwatch.StartNew();

            try
            {
                // The command object is returned as-is, so executing it later calls the wrapped
                // object directly; that execution is not logged here.
                var result = _item1.CheckExpressionCommand;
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
