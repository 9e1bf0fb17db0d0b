/*
 * Wraps one object behind three interfaces and logs every call to them. Each event accessor and
 * property accessor logs a debug entry with its arguments, times the call to the wrapped object
 * with a stopwatch, and then logs the elapsed milliseconds and any return value. On an exception
 * it logs a warning and rethrows. PropertyChanged notifications from the wrapped object are raised
 * again with this proxy as the sender, so subscribers attach to the proxy rather than to the
 * wrapped object.
 */
#nullable enable

using System.ComponentModel;
using System.Diagnostics;
using System.Text;
using Eldeza.ExpressionEditor.Visualization.ViewModel;
using Eldeza.Interceptors;
using Eldeza.PropertyPage.Gui.PropertyGrid;
using Eldeza.PropertyPage.Interfaces;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Prisarix.Common.Logging;

namespace Eldeza.ExpressionEditor.Visualization.Implementation;

/// <summary>
/// Each accessor follows the same order: build the method name and argument text, log the call,
/// start the stopwatch, delegate, stop the stopwatch, and log the result.
/// </summary>
[InterceptorProxyClass]
[DebuggerStepThrough]
internal sealed class CallLoggerForConcurrentFilterConditionPropertyGridViewModel : INotifyPropertyChanged, IConcurrentFilterConditionPropertyGridViewModel, IConcurrentPropertyGridViewModel
{
    /// <summary>
    /// All three fields refer to the same instance, cast once for each interface in the
    /// constructor.
    /// </summary>
    private readonly IConcurrentFilterConditionPropertyGridViewModel __item0;
    private readonly IConcurrentPropertyGridViewModel __item1;
    private readonly INotifyPropertyChanged __item2;
    private readonly global::Prisarix.Common.Logging.ILogger _logger;

    /// <summary>
    /// Holds the proxy's own subscribers; the add and remove accessors change this list and never
    /// the wrapped object's event.
    /// </summary>
    private event PropertyChangedEventHandler? System_ComponentModel_INotifyPropertyChanged_PropertyChanged;

    event PropertyChangedEventHandler? INotifyPropertyChanged.PropertyChanged
    {
        add
        {
            string methodName = "Eldeza.ExpressionEditor.Visualization.Implementation.ConcurrentFilterConditionPropertyGridViewModel.add_PropertyChanged";
            StringBuilder arguments = new StringBuilder();
            // Interpolating a delegate writes its ToString result, which for a delegate is its
            // type name rather than the target method.
            arguments.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
            _logger.Debug<string, string>("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            // Only the delegated call is timed, and ElapsedMilliseconds truncates, so a call
            // shorter than one millisecond logs 0.
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                System_ComponentModel_INotifyPropertyChanged_PropertyChanged += value;
                stopwatch.Stop();
                _logger.Debug<string, long>("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception exception)
            {
#pragma warning disable CA1031
                // The exception is logged and then rethrown with a bare throw, which keeps the
                // original stack trace; the proxy never swallows a failure.
                _logger.Warning<string, global::System.Exception>("{MethodName} throws {@Exception}", methodName, exception);
                throw;
#pragma warning restore CA1031
            }
        }
        remove
        {
            string methodName = "Eldeza.ExpressionEditor.Visualization.Implementation.ConcurrentFilterConditionPropertyGridViewModel.remove_PropertyChanged";
            StringBuilder arguments = new StringBuilder();
            arguments.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
            _logger.Debug<string, string>("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                System_ComponentModel_INotifyPropertyChanged_PropertyChanged -= value;
                stopwatch.Stop();
                _logger.Debug<string, long>("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception exception)
            {
#pragma warning disable CA1031
                _logger.Warning<string, global::System.Exception>("{MethodName} throws {@Exception}", methodName, exception);
                throw;
#pragma warning restore CA1031
            }
        }
    }

    /// <summary>
    /// Replaces the wrapped object's sender with this proxy and passes the event arguments through
    /// unchanged; it does nothing while the proxy has no subscribers.
    /// </summary>
    private void System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        System_ComponentModel_INotifyPropertyChanged_PropertyChanged?.Invoke(this, e);
    }

    /// <summary>
    /// Both arguments must be non-null, and __value must implement all three interfaces, or a cast
    /// below throws InvalidCastException before the proxy exists.
    /// </summary>
    internal CallLoggerForConcurrentFilterConditionPropertyGridViewModel(object __value, global::Prisarix.Common.Logging.ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = (IConcurrentFilterConditionPropertyGridViewModel)__value;
        __item1 = (IConcurrentPropertyGridViewModel)__value;
        __item2 = (INotifyPropertyChanged)__value;
        // Subscribes once, at construction, so change notifications reach the proxy's subscribers
        // however late they attach.
        __item2.PropertyChanged += new PropertyChangedEventHandler(System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged);
    }

    public ObjectDescription? ObjectDescription
    {
        get
        {
            string methodName = "Eldeza.ExpressionEditor.Visualization.Implementation.ConcurrentFilterConditionPropertyGridViewModel.get_ObjectDescription";
            StringBuilder arguments = new StringBuilder();
            // Getters take no arguments, so the logged argument text is empty.
            _logger.Debug<string, string>("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                // Both properties read and write through the IConcurrentPropertyGridViewModel view
                // of the wrapped object.
                ObjectDescription? returnValue = __item1.ObjectDescription;
                stopwatch.Stop();
                _logger.Debug<string, ObjectDescription?, long>("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (global::System.Exception exception)
            {
#pragma warning disable CA1031
                _logger.Warning<string, global::System.Exception>("{MethodName} throws {@Exception}", methodName, exception);
                throw;
#pragma warning restore CA1031
            }
        }
        set
        {
            string methodName = "Eldeza.ExpressionEditor.Visualization.Implementation.ConcurrentFilterConditionPropertyGridViewModel.set_ObjectDescription";
            StringBuilder arguments = new StringBuilder();
            arguments.Append($"Eldeza.PropertyPage.Interfaces.ObjectDescription? value = {value} ");
            _logger.Debug<string, string>("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                __item1.ObjectDescription = value;
                stopwatch.Stop();
                _logger.Debug<string, long>("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception exception)
            {
#pragma warning disable CA1031
                _logger.Warning<string, global::System.Exception>("{MethodName} throws {@Exception}", methodName, exception);
                throw;
#pragma warning restore CA1031
            }
        }
    }

    public PropertyGridEditorResolver PropertyGridEditorResolver
    {
        get
        {
            string methodName = "Eldeza.ExpressionEditor.Visualization.Implementation.ConcurrentFilterConditionPropertyGridViewModel.get_PropertyGridEditorResolver";
            StringBuilder arguments = new StringBuilder();
            _logger.Debug<string, string>("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                PropertyGridEditorResolver returnValue = __item1.PropertyGridEditorResolver;
                stopwatch.Stop();
                // The returned resolver goes into the log entry as well as back to the caller.
                _logger.Debug<string, PropertyGridEditorResolver, long>("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (global::System.Exception exception)
            {
#pragma warning disable CA1031
                _logger.Warning<string, global::System.Exception>("{MethodName} throws {@Exception}", methodName, exception);
                throw;
#pragma warning restore CA1031
            }
        }
    }
}
