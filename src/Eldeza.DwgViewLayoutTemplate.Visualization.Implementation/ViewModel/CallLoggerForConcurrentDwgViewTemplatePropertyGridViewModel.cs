/*
 * Wraps one object that implements both property-grid view-model interfaces and
 * INotifyPropertyChanged, and forwards each member call to it while logging the call. Every
 * accessor follows the same sequence. It builds a fixed method name, logs the arguments at debug
 * level, starts a stopwatch and calls the wrapped object. It then logs the result and elapsed
 * milliseconds, or logs a warning and rethrows if the call fails. Property-change notifications
 * travel the other way: the constructor subscribes to the wrapped object's event, and each
 * notification is re-raised to handlers registered on this wrapper.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;
using Eldeza.DwgViewLayoutTemplate.Visualization.ViewModel;
using Eldeza.Interceptors;
using Eldeza.PropertyPage.Gui.PropertyGrid;
using Eldeza.PropertyPage.Interfaces;
using Prisarix.Common.Logging;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.ViewModel;

/// <summary>
/// DebuggerStepThrough tells the debugger to step through these pass-through members instead of
/// stopping in them.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class
    CallLoggerForConcurrentDwgViewTemplatePropertyGridViewModel :
    INotifyPropertyChanged,
    IConcurrentDwgViewTemplatePropertyGridViewModel,
    IConcurrentPropertyGridViewModel
{
    /// <summary>
    /// All three fields refer to the one object passed to the constructor, each cast to a different
    /// interface.
    /// </summary>
    private readonly IConcurrentDwgViewTemplatePropertyGridViewModel __item0;
    private readonly IConcurrentPropertyGridViewModel __item1;
    private readonly INotifyPropertyChanged __item2;

    private readonly ILogger _logger;

    /// <summary>
    /// Backing event for handlers added through the explicit interface event below, so that adding
    /// and removing can be logged and raising can use this wrapper as the sender.
    /// </summary>
    private event PropertyChangedEventHandler
        System_ComponentModel_INotifyPropertyChanged_PropertyChanged;

    event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
    {
        add
        {
            // nameof results are constants, so the whole interpolated name is a const string. It
            // names the wrapped view-model type rather than this wrapper, so log entries read as
            // calls on the view model.
            const string methodName =
                $"{nameof(Eldeza)}.{nameof(DwgViewLayoutTemplate)}.{nameof(Visualization)}.{nameof(Implementation)}.{nameof(ViewModel)}.{nameof(ConcurrentDwgViewTemplatePropertyGridViewModel)}.add_{nameof(INotifyPropertyChanged.PropertyChanged)}";
            var arguments = new StringBuilder();
            // A null handler interpolates as an empty string, so the entry then ends with "value =
            // ".
            arguments.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                // Combining a null delegate leaves the handler list unchanged.
                System_ComponentModel_INotifyPropertyChanged_PropertyChanged += value;
                stopwatch.Stop();
                // Elapsed time is logged only on success; on failure the exception is logged
                // instead.
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                // A bare throw rethrows the original exception with its stack trace, so callers
                // see the same failure they would without the wrapper.
                throw;
            }
        }
        remove
        {
            const string methodName =
                $"{nameof(Eldeza)}.{nameof(DwgViewLayoutTemplate)}.{nameof(Visualization)}.{nameof(Implementation)}.{nameof(ViewModel)}.{nameof(ConcurrentDwgViewTemplatePropertyGridViewModel)}.remove_{nameof(INotifyPropertyChanged.PropertyChanged)}";
            var arguments = new StringBuilder();
            arguments.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                // Removing a handler that was never added, or a null one, leaves the list
                // unchanged without an error.
                System_ComponentModel_INotifyPropertyChanged_PropertyChanged -= value;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }

    /// <summary>
    /// Re-raises with this wrapper as sender, so subscribers see the wrapper rather than the inner
    /// object. The event arguments pass through unchanged, keeping the property name. With no
    /// handlers registered, the null-conditional call does nothing.
    /// </summary>
    private void System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged(object? sender,
        PropertyChangedEventArgs e)
    {
        System_ComponentModel_INotifyPropertyChanged_PropertyChanged?.Invoke(this, e);
    }

    /// <summary>
    /// Each cast throws InvalidCastException if __value lacks that interface. Subscribing comes
    /// last, after every field is assigned.
    /// </summary>
    internal CallLoggerForConcurrentDwgViewTemplatePropertyGridViewModel(object __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = (IConcurrentDwgViewTemplatePropertyGridViewModel) __value;
        __item1 = (IConcurrentPropertyGridViewModel) __value;
        __item2 = (INotifyPropertyChanged) __value;
        __item2.PropertyChanged += System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged;
    }

    public ObjectDescription? ObjectDescription
    {
        get
        {
            const string methodName =
                $"{nameof(Eldeza)}.{nameof(DwgViewLayoutTemplate)}.{nameof(Visualization)}.{nameof(Implementation)}.{nameof(ViewModel)}.{nameof(ConcurrentDwgViewTemplatePropertyGridViewModel)}.get_{nameof(IConcurrentPropertyGridViewModel.ObjectDescription)}";
            var arguments = new StringBuilder();
            // A getter has no arguments, so the builder stays empty and the entry logs an empty
            // Arguments value.
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                // Both accessors of this property go through the __item1 interface view of the
                // wrapped object.
                var returnValue = __item1.ObjectDescription;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue,
                    stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
        set
        {
            const string methodName =
                $"{nameof(Eldeza)}.{nameof(DwgViewLayoutTemplate)}.{nameof(Visualization)}.{nameof(Implementation)}.{nameof(ViewModel)}.{nameof(ConcurrentDwgViewTemplatePropertyGridViewModel)}.set_{nameof(IConcurrentPropertyGridViewModel.ObjectDescription)}";
            var arguments = new StringBuilder();
            arguments.Append($"Eldeza.PropertyPage.Interfaces.ObjectDescription? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                // If the wrapped object raises PropertyChanged in response to this assignment, the
                // notification comes back through the forwarding handler above.
                __item1.ObjectDescription = value;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }

    public Xceed.Wpf.Toolkit.PropertyGrid.Implementation.PropertyGridEditorResolver PropertyGridEditorResolver
    {
        get
        {
            const string methodName =
                $"{nameof(Eldeza)}.{nameof(DwgViewLayoutTemplate)}.{nameof(Visualization)}.{nameof(Implementation)}.{nameof(ViewModel)}.{nameof(ConcurrentDwgViewTemplatePropertyGridViewModel)}.get_{nameof(IConcurrentPropertyGridViewModel.PropertyGridEditorResolver)}";
            var arguments = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                // Only a getter is exposed here, so this property is read-only through the
                // wrapper.
                var returnValue = __item1.PropertyGridEditorResolver;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue,
                    stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
}
