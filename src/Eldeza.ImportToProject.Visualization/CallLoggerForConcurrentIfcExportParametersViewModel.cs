/*
 * Wraps an object that implements both IConcurrentIfcExportParametersViewModel and
 * INotifyPropertyChanged, and forwards every property access, GetExportParametersAndSave and each
 * PropertyChanged subscription change to it while writing calls to the injected logger. Each
 * member follows the same sequence. It logs a Debug entry with a name and its argument text, then
 * starts a Stopwatch and forwards the call. If the call succeeds, it stops the watch and logs a
 * Debug entry with the result and elapsed milliseconds. If anything in that span throws, it logs a
 * Warning with the exception and rethrows it. Property-change notifications from the wrapped
 * object are re-raised with the proxy as sender, so handlers attached to the proxy receive them.
 */
namespace Eldeza.ImportToProject.Visualization;

/// <summary>
/// DebuggerStepThrough makes the debugger pass over these members when stepping, so stepping into a
/// proxy call continues into the code it calls rather than stopping in the logging steps.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentIfcExportParametersViewModel : IConcurrentIfcExportParametersViewModel, global::System.ComponentModel.INotifyPropertyChanged
{
    /// <summary>
    /// The wrapped object typed as the view model interface; every property and
    /// GetExportParametersAndSave read from or write to it.
    /// </summary>
    private readonly global::Eldeza.ImportToProject.Visualization.IConcurrentIfcExportParametersViewModel @__item0;
    /// <summary>
    /// The same wrapped object typed as INotifyPropertyChanged; it is used only in the constructor,
    /// to subscribe the forwarding handler.
    /// </summary>
    private readonly global::System.ComponentModel.INotifyPropertyChanged __item1;
    /// <summary>
    /// Receives the Debug entries for calls and returns, and the Warning entries for exceptions,
    /// from every member of the proxy.
    /// </summary>
    private readonly global::Prisarix.Common.Logging.ILogger _logger;
    /// <summary>
    /// Holds the handlers attached through the proxy's explicit PropertyChanged implementation; the
    /// forwarding handler invokes these, not the handlers of the wrapped object's own event.
    /// </summary>
    private event global::System.ComponentModel.PropertyChangedEventHandler System_ComponentModel_INotifyPropertyChanged_PropertyChanged;
    // Events
    event global::System.ComponentModel.PropertyChangedEventHandler global::System.ComponentModel.INotifyPropertyChanged.PropertyChanged
    {
        // Adding a handler only stores it in the proxy's own event field; it does not subscribe
        // anything to the wrapped object, which was already hooked up in the constructor.
        add
        {
            global::System.String methodName;
            // The logged name is this literal, which names ConcurrentIfcExportParametersViewModel
            // rather than this proxy, so log entries read as calls on that type; the same pattern
            // holds for every member below.
            methodName = "Eldeza.ImportToProject.Visualization.ConcurrentIfcExportParametersViewModel.add_PropertyChanged";
            var arguments = default(global::System.Text.StringBuilder);
            arguments = new global::System.Text.StringBuilder();
            // Interpolating a delegate calls its ToString, which gives the delegate type name
            // rather than the target method; a null handler is interpolated as an empty string.
            _ = arguments.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
            // This entry is written before the stopwatch starts, so the time spent logging it is
            // not part of the reported duration.
            _ = global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = default(global::System.Diagnostics.Stopwatch);
            // StartNew creates a separate stopwatch on each call, so overlapping calls on
            // different threads do not share timing state.
            stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Adding to a field-like event combines delegates; adding the same handler twice
                // makes it run twice for each forwarded notification.
                this.System_ComponentModel_INotifyPropertyChanged_PropertyChanged += value;
                // The watch is stopped before the Debug call, so the time spent writing the return
                // entry is left out of the measurement.
                stopwatch.Stop();
                // ElapsedMilliseconds is truncated to whole milliseconds, so an add that takes 0.4
                // ms is reported as 0. This call is inside the try, so if the logger throws here,
                // the handler stays added but the catch still logs a Warning and rethrows.
                _ = global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception exception)
            {
                // The exception object is handed to the logger as the second argument. On this
                // path the stopwatch is left running and no duration is logged.
                _ = global::Prisarix.Common.Logging.LoggerExtensions.Warning(this._logger, "{MethodName} throws {@Exception}", methodName, exception);
                // A bare throw rethrows the same exception with its original stack trace, so
                // callers see the failure just as they would without the proxy.
                throw;
            }
        }
        // Removal follows the same steps as add, but takes the handler out of the proxy's own
        // event field.
        remove
        {
            global::System.String methodName;
            methodName = "Eldeza.ImportToProject.Visualization.ConcurrentIfcExportParametersViewModel.remove_PropertyChanged";
            var arguments = default(global::System.Text.StringBuilder);
            arguments = new global::System.Text.StringBuilder();
            _ = arguments.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
            _ = global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = default(global::System.Diagnostics.Stopwatch);
            stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Removing a handler that was never added leaves the field unchanged without an
                // error; if the handler was added twice, only its last occurrence is removed.
                this.System_ComponentModel_INotifyPropertyChanged_PropertyChanged -= value;
                stopwatch.Stop();
                _ = global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception exception)
            {
                _ = global::Prisarix.Common.Logging.LoggerExtensions.Warning(this._logger, "{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
    // Methods
    private void System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
    {
        // Replaces the wrapped object as sender with this proxy, so a listener that compares the
        // sender with the instance it subscribed to gets a match. The event args pass through
        // unchanged, and the null-conditional call does nothing when no handler is attached.
        this.System_ComponentModel_INotifyPropertyChanged_PropertyChanged?.Invoke(this, e);
    }
    /// <summary>
    /// Takes the wrapped object as object because it has to be cast to two interfaces; an explicit
    /// cast throws InvalidCastException if the object lacks either one.
    /// </summary>
    internal CallLoggerForConcurrentIfcExportParametersViewModel(object @__value, global::Prisarix.Common.Logging.ILogger logger)
    {
        // Both checks run before any field is assigned or the subscription below is made.
        _ = global::Guard.ThrowIf.Argument.IsNull(@__value, "__value");
        _ = global::Guard.ThrowIf.Argument.IsNull(logger, "logger");
        this._logger = logger;
        // Both fields refer to the same instance; they differ only in static type.
        this.@__item0 = (global::Eldeza.ImportToProject.Visualization.IConcurrentIfcExportParametersViewModel)@__value;
        this.@__item1 = (global::System.ComponentModel.INotifyPropertyChanged)@__value;
        // Subscribing here forwards the wrapped object's notifications from construction onward,
        // even before any handler is attached to the proxy. The delegate captures this, so the
        // wrapped object's event holds a reference to the proxy. This subscription is not logged,
        // unlike those made through the proxy's own accessors.
        this.@__item1.PropertyChanged += new global::System.ComponentModel.PropertyChangedEventHandler(this.System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged);
    }
    // Properties
    public global::System.Collections.Generic.IReadOnlyList<global::Eldeza.ModelsRepository.DataProvider.IfcVersion> IfcVersions
    {
        get
        {
            global::System.String methodName;
            methodName = "Eldeza.ImportToProject.Visualization.ConcurrentIfcExportParametersViewModel.get_IfcVersions";
            var arguments = default(global::System.Text.StringBuilder);
            arguments = new global::System.Text.StringBuilder();
            // Getters have no arguments, so the StringBuilder stays empty and {Arguments} is
            // logged as an empty string.
            _ = global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = default(global::System.Diagnostics.Stopwatch);
            stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = default(global::System.Collections.Generic.IReadOnlyList<global::Eldeza.ModelsRepository.DataProvider.IfcVersion>);
                // The list reference returned by the wrapped object is handed back as is; the
                // proxy neither copies nor wraps it.
                result = this.@__item0.IfcVersions;
                stopwatch.Stop();
                // The list object itself is passed as {ReturnValue}; how it is rendered is left to
                // the logger. This call sits inside the try, so a logger failure would be reported
                // as a Warning for this getter.
                _ = global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (global::System.Exception exception)
            {
                _ = global::Prisarix.Common.Logging.LoggerExtensions.Warning(this._logger, "{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }

        }
    }
    /// <summary>
    /// Read-write selection. The getter and setter both forward to the wrapped object, which alone
    /// decides whether to raise PropertyChanged; any notification it raises reaches proxy listeners
    /// through the forwarding handler.
    /// </summary>
    public global::Eldeza.ModelsRepository.DataProvider.IfcVersion SelectedIfcVersion
    {
        get
        {
            global::System.String methodName;
            methodName = "Eldeza.ImportToProject.Visualization.ConcurrentIfcExportParametersViewModel.get_SelectedIfcVersion";
            var arguments = default(global::System.Text.StringBuilder);
            arguments = new global::System.Text.StringBuilder();
            _ = global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = default(global::System.Diagnostics.Stopwatch);
            stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = default(global::Eldeza.ModelsRepository.DataProvider.IfcVersion);
                result = this.@__item0.SelectedIfcVersion;
                stopwatch.Stop();
                _ = global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                // The value is returned only after the Debug entry is written, so the caller waits
                // for logging on every read.
                return result;
            }
            catch (global::System.Exception exception)
            {
                _ = global::Prisarix.Common.Logging.LoggerExtensions.Warning(this._logger, "{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
        set
        {
            global::System.String methodName;
            methodName = "Eldeza.ImportToProject.Visualization.ConcurrentIfcExportParametersViewModel.set_SelectedIfcVersion";
            var arguments = default(global::System.Text.StringBuilder);
            arguments = new global::System.Text.StringBuilder();
            // The value is rendered through its ToString inside the argument text. For a value
            // whose ToString returns X, the text is
            // "Eldeza.ModelsRepository.DataProvider.IfcVersion value = X " with a trailing space.
            _ = arguments.Append($"Eldeza.ModelsRepository.DataProvider.IfcVersion value = {value} ");
            _ = global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = default(global::System.Diagnostics.Stopwatch);
            stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Only the assignment to the wrapped object is timed. If it throws, the Warning is
                // logged, the exception propagates, and whatever state the wrapped object kept is
                // left as it is.
                this.@__item0.SelectedIfcVersion = value;
                stopwatch.Stop();
                // Setters have nothing to return, so their closing entry carries only the elapsed
                // time.
                _ = global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception exception)
            {
                _ = global::Prisarix.Common.Logging.LoggerExtensions.Warning(this._logger, "{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
    /// <summary>
    /// The sequence object is passed through untouched; if it is lazy, the work of producing its
    /// items happens when the caller enumerates it, outside the span timed here.
    /// </summary>
    public global::System.Collections.Generic.IEnumerable<global::Eldeza.Import.Commands.ProductInfo> MappingProfiles
    {
        get
        {
            global::System.String methodName;
            methodName = "Eldeza.ImportToProject.Visualization.ConcurrentIfcExportParametersViewModel.get_MappingProfiles";
            var arguments = default(global::System.Text.StringBuilder);
            arguments = new global::System.Text.StringBuilder();
            _ = global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = default(global::System.Diagnostics.Stopwatch);
            stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = default(global::System.Collections.Generic.IEnumerable<global::Eldeza.Import.Commands.ProductInfo>);
                result = this.@__item0.MappingProfiles;
                stopwatch.Stop();
                _ = global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (global::System.Exception exception)
            {
                _ = global::Prisarix.Common.Logging.LoggerExtensions.Warning(this._logger, "{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
    /// <summary>
    /// Read-write selection forwarded in the same way as SelectedIfcVersion.
    /// </summary>
    public global::Eldeza.Import.Commands.ProductInfo SelectedMappingProfile
    {
        get
        {
            global::System.String methodName;
            methodName = "Eldeza.ImportToProject.Visualization.ConcurrentIfcExportParametersViewModel.get_SelectedMappingProfile";
            var arguments = default(global::System.Text.StringBuilder);
            arguments = new global::System.Text.StringBuilder();
            _ = global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = default(global::System.Diagnostics.Stopwatch);
            stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = default(global::Eldeza.Import.Commands.ProductInfo);
                result = this.@__item0.SelectedMappingProfile;
                stopwatch.Stop();
                _ = global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (global::System.Exception exception)
            {
                _ = global::Prisarix.Common.Logging.LoggerExtensions.Warning(this._logger, "{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
        set
        {
            global::System.String methodName;
            methodName = "Eldeza.ImportToProject.Visualization.ConcurrentIfcExportParametersViewModel.set_SelectedMappingProfile";
            var arguments = default(global::System.Text.StringBuilder);
            arguments = new global::System.Text.StringBuilder();
            // If value is null, it is interpolated as an empty string, so the argument text ends
            // in "value =  " and the null is still forwarded to the wrapped setter.
            _ = arguments.Append($"Eldeza.Import.Commands.ProductInfo value = {value} ");
            _ = global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = default(global::System.Diagnostics.Stopwatch);
            stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                this.@__item0.SelectedMappingProfile = value;
                stopwatch.Stop();
                _ = global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception exception)
            {
                _ = global::Prisarix.Common.Logging.LoggerExtensions.Warning(this._logger, "{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
    /// <summary>
    /// Read-only here. The proxy keeps no state, so each read queries the wrapped object again and
    /// writes its own pair of Debug entries.
    /// </summary>
    public global::System.Boolean IsMappingProfileSelected
    {
        get
        {
            global::System.String methodName;
            methodName = "Eldeza.ImportToProject.Visualization.ConcurrentIfcExportParametersViewModel.get_IsMappingProfileSelected";
            var arguments = default(global::System.Text.StringBuilder);
            arguments = new global::System.Text.StringBuilder();
            _ = global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = default(global::System.Diagnostics.Stopwatch);
            stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = default(global::System.Boolean);
                // No value is cached between reads, so a change made through a setter is visible
                // on the next read only if the wrapped object reports it.
                result = this.@__item0.IsMappingProfileSelected;
                stopwatch.Stop();
                _ = global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (global::System.Exception exception)
            {
                _ = global::Prisarix.Common.Logging.LoggerExtensions.Warning(this._logger, "{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
    /// <summary>
    /// The list of options is read from the wrapped object on every access; frequent bindings to it
    /// produce two Debug entries each time.
    /// </summary>
    public global::System.Collections.Generic.IReadOnlyList<global::Eldeza.IfcMapping.IfcElementsExportMode> ElementsExportModes
    {
        get
        {
            global::System.String methodName;
            methodName = "Eldeza.ImportToProject.Visualization.ConcurrentIfcExportParametersViewModel.get_ElementsExportModes";
            var arguments = default(global::System.Text.StringBuilder);
            arguments = new global::System.Text.StringBuilder();
            _ = global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = default(global::System.Diagnostics.Stopwatch);
            stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = default(global::System.Collections.Generic.IReadOnlyList<global::Eldeza.IfcMapping.IfcElementsExportMode>);
                result = this.@__item0.ElementsExportModes;
                stopwatch.Stop();
                _ = global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (global::System.Exception exception)
            {
                _ = global::Prisarix.Common.Logging.LoggerExtensions.Warning(this._logger, "{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
    /// <summary>
    /// Read-write value forwarded to the wrapped object. The setter logs the incoming value's text,
    /// and the getter logs the returned value.
    /// </summary>
    public global::Eldeza.IfcMapping.IfcElementsExportMode ElementsExportMode
    {
        get
        {
            global::System.String methodName;
            methodName = "Eldeza.ImportToProject.Visualization.ConcurrentIfcExportParametersViewModel.get_ElementsExportMode";
            var arguments = default(global::System.Text.StringBuilder);
            arguments = new global::System.Text.StringBuilder();
            _ = global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = default(global::System.Diagnostics.Stopwatch);
            stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = default(global::Eldeza.IfcMapping.IfcElementsExportMode);
                result = this.@__item0.ElementsExportMode;
                stopwatch.Stop();
                _ = global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (global::System.Exception exception)
            {
                _ = global::Prisarix.Common.Logging.LoggerExtensions.Warning(this._logger, "{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
        set
        {
            global::System.String methodName;
            methodName = "Eldeza.ImportToProject.Visualization.ConcurrentIfcExportParametersViewModel.set_ElementsExportMode";
            var arguments = default(global::System.Text.StringBuilder);
            arguments = new global::System.Text.StringBuilder();
            _ = arguments.Append($"Eldeza.IfcMapping.IfcElementsExportMode value = {value} ");
            _ = global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = default(global::System.Diagnostics.Stopwatch);
            stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // As with the other setters, a value that the wrapped object rejects by throwing
                // is logged as a Warning and rethrown.
                this.@__item0.ElementsExportMode = value;
                stopwatch.Stop();
                _ = global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception exception)
            {
                _ = global::Prisarix.Common.Logging.LoggerExtensions.Warning(this._logger, "{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
    /// <summary>
    /// Read-only list of options read from the wrapped object on every access, with no caching in
    /// the proxy.
    /// </summary>
    public global::System.Collections.Generic.IReadOnlyList<global::Eldeza.IfcMapping.IfcPropertiesExportMode> PropertiesExportModes
    {
        get
        {
            global::System.String methodName;
            methodName = "Eldeza.ImportToProject.Visualization.ConcurrentIfcExportParametersViewModel.get_PropertiesExportModes";
            var arguments = default(global::System.Text.StringBuilder);
            arguments = new global::System.Text.StringBuilder();
            _ = global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = default(global::System.Diagnostics.Stopwatch);
            stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = default(global::System.Collections.Generic.IReadOnlyList<global::Eldeza.IfcMapping.IfcPropertiesExportMode>);
                result = this.@__item0.PropertiesExportModes;
                stopwatch.Stop();
                _ = global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (global::System.Exception exception)
            {
                _ = global::Prisarix.Common.Logging.LoggerExtensions.Warning(this._logger, "{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
    /// <summary>
    /// Read-write value with the same log-and-forward steps as ElementsExportMode.
    /// </summary>
    public global::Eldeza.IfcMapping.IfcPropertiesExportMode PropertiesExportMode
    {
        get
        {
            global::System.String methodName;
            methodName = "Eldeza.ImportToProject.Visualization.ConcurrentIfcExportParametersViewModel.get_PropertiesExportMode";
            var arguments = default(global::System.Text.StringBuilder);
            arguments = new global::System.Text.StringBuilder();
            _ = global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = default(global::System.Diagnostics.Stopwatch);
            stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = default(global::Eldeza.IfcMapping.IfcPropertiesExportMode);
                result = this.@__item0.PropertiesExportMode;
                stopwatch.Stop();
                _ = global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (global::System.Exception exception)
            {
                _ = global::Prisarix.Common.Logging.LoggerExtensions.Warning(this._logger, "{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
        set
        {
            global::System.String methodName;
            methodName = "Eldeza.ImportToProject.Visualization.ConcurrentIfcExportParametersViewModel.set_PropertiesExportMode";
            var arguments = default(global::System.Text.StringBuilder);
            arguments = new global::System.Text.StringBuilder();
            _ = arguments.Append($"Eldeza.IfcMapping.IfcPropertiesExportMode value = {value} ");
            _ = global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = default(global::System.Diagnostics.Stopwatch);
            stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                this.@__item0.PropertiesExportMode = value;
                stopwatch.Stop();
                _ = global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception exception)
            {
                _ = global::Prisarix.Common.Logging.LoggerExtensions.Warning(this._logger, "{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
    /// <summary>
    /// The returned filter view model is not wrapped, so members used on it are not logged by this
    /// proxy.
    /// </summary>
    public global::Eldeza.ImportToProject.Visualization.IfcElementsExportFilterViewModel ElementsFilter
    {
        get
        {
            global::System.String methodName;
            methodName = "Eldeza.ImportToProject.Visualization.ConcurrentIfcExportParametersViewModel.get_ElementsFilter";
            var arguments = default(global::System.Text.StringBuilder);
            arguments = new global::System.Text.StringBuilder();
            _ = global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = default(global::System.Diagnostics.Stopwatch);
            stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = default(global::Eldeza.ImportToProject.Visualization.IfcElementsExportFilterViewModel);
                // The same reference the wrapped object exposes is returned, so bindings to its
                // members talk to it directly.
                result = this.@__item0.ElementsFilter;
                stopwatch.Stop();
                _ = global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (global::System.Exception exception)
            {
                _ = global::Prisarix.Common.Logging.LoggerExtensions.Warning(this._logger, "{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
    /// <summary>
    /// As with ElementsFilter, the returned object is not wrapped, so calls on it bypass this
    /// logging.
    /// </summary>
    public global::Eldeza.ImportToProject.Visualization.IfcSystemsExportFilterViewModel SystemsFilter
    {
        get
        {
            global::System.String methodName;
            methodName = "Eldeza.ImportToProject.Visualization.ConcurrentIfcExportParametersViewModel.get_SystemsFilter";
            var arguments = default(global::System.Text.StringBuilder);
            arguments = new global::System.Text.StringBuilder();
            _ = global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = default(global::System.Diagnostics.Stopwatch);
            stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = default(global::Eldeza.ImportToProject.Visualization.IfcSystemsExportFilterViewModel);
                result = this.@__item0.SystemsFilter;
                stopwatch.Stop();
                _ = global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (global::System.Exception exception)
            {
                _ = global::Prisarix.Common.Logging.LoggerExtensions.Warning(this._logger, "{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
    /// <summary>
    /// The command object is returned directly, so executing it or querying its state does not pass
    /// through this proxy's logging.
    /// </summary>
    public global::Eldeza.Windows.Input.ICommandInvalidatable ResetSelectedMappingProfileCommand
    {
        get
        {
            global::System.String methodName;
            methodName = "Eldeza.ImportToProject.Visualization.ConcurrentIfcExportParametersViewModel.get_ResetSelectedMappingProfileCommand";
            var arguments = default(global::System.Text.StringBuilder);
            arguments = new global::System.Text.StringBuilder();
            _ = global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = default(global::System.Diagnostics.Stopwatch);
            stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = default(global::Eldeza.Windows.Input.ICommandInvalidatable);
                result = this.@__item0.ResetSelectedMappingProfileCommand;
                stopwatch.Stop();
                _ = global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (global::System.Exception exception)
            {
                _ = global::Prisarix.Common.Logging.LoggerExtensions.Warning(this._logger, "{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
    // Methods
    public global::Eldeza.Import.Commands.IfcExportParameters GetExportParametersAndSave()
    {
        global::System.String methodName;
        methodName = "Eldeza.ImportToProject.Visualization.ConcurrentIfcExportParametersViewModel.GetExportParametersAndSave";
        var arguments = default(global::System.Text.StringBuilder);
        arguments = new global::System.Text.StringBuilder();
        _ = global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = default(global::System.Diagnostics.Stopwatch);
        stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var result = default(global::Eldeza.Import.Commands.IfcExportParameters);
            // This is the only forwarded method. Any side effects of the wrapped call happen
            // inside the timed span, and its result is logged as {ReturnValue} before being
            // returned.
            result = this.@__item0.GetExportParametersAndSave();
            stopwatch.Stop();
            _ = global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (global::System.Exception exception)
        {
            // A failure in the wrapped call is logged here once, then rethrown; no Debug return
            // entry is written for that call.
            _ = global::Prisarix.Common.Logging.LoggerExtensions.Warning(this._logger, "{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
}
