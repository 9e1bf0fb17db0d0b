/*
 * Wraps a concurrent IFC mapping profile property-grid view model and logs every call made through
 * it. Each accessor logs its name and arguments at debug level and times the forwarded call with a
 * stopwatch. On success it logs the elapsed milliseconds, along with the result for getters; on
 * failure it logs the exception as a warning and rethrows it. Property-changed events are relayed:
 * the constructor subscribes to the target's event, and handlers added to the wrapper are kept on
 * a private event that is re-raised with the wrapper as sender.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;
using Eldeza.IfcMapping.Visualization.ViewModel;
using Eldeza.Interceptors;
using Eldeza.PropertyPage.Gui.PropertyGrid;
using Eldeza.PropertyPage.Interfaces;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Prisarix.Common.Logging;
namespace Eldeza.IfcMapping.Visualization.Implementation.ViewModel
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentIfcMappingProfilePropertyGridViewModel : INotifyPropertyChanged, IConcurrentIfcMappingProfilePropertyGridViewModel, IConcurrentPropertyGridViewModel
    {
        private readonly IConcurrentIfcMappingProfilePropertyGridViewModel _profileViewModel;
        private readonly IConcurrentPropertyGridViewModel _propertyGridViewModel;
        /// <summary>
        /// The same target viewed as a notifier, kept so the constructor can subscribe to its
        /// PropertyChanged.
        /// </summary>
        private readonly INotifyPropertyChanged _notifier;
        private readonly ILogger _logger;

        /// <summary>
        /// Holds the handlers that callers attach to the wrapper; they are never attached to the
        /// target directly.
        /// </summary>
        private event PropertyChangedEventHandler InnerPropertyChanged;

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add
            {
                // The logged name is that of the wrapped view model's accessor, not of this
                // wrapper, so log lines read as calls on the target.
                string methodName = "Eldeza.IfcMapping.Visualization.Implementation.ViewModel.ConcurrentIfcMappingProfilePropertyGridViewModel.add_PropertyChanged";
                var arguments = new StringBuilder();
                arguments.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                var stopwatch = Stopwatch.StartNew();
                try
                {
                    // Only the private event changes here; the target keeps the single
                    // subscription made in the constructor.
                    InnerPropertyChanged += value;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                }
                catch (Exception exception)
                {
                    // No elapsed time is logged on failure, and the bare throw rethrows the same
                    // exception with its stack trace intact.
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
            remove
            {
                string methodName = "Eldeza.IfcMapping.Visualization.Implementation.ViewModel.ConcurrentIfcMappingProfilePropertyGridViewModel.remove_PropertyChanged";
                var arguments = new StringBuilder();
                arguments.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                var stopwatch = Stopwatch.StartNew();
                try
                {
                    // Removing a handler that was never added leaves the event unchanged.
                    InnerPropertyChanged -= value;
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

        private void OnInnerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Re-raised with this wrapper as sender instead of the target, and only when at least
            // one handler is attached.
            InnerPropertyChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Casts the single target to all three interfaces, so a target that lacks any of them
        /// fails here with an invalid cast. The subscription is made last, after the logger check
        /// and all casts have succeeded.
        /// </summary>
        internal CallLoggerForConcurrentIfcMappingProfilePropertyGridViewModel(object target, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(target, nameof(target));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            _profileViewModel = (IConcurrentIfcMappingProfilePropertyGridViewModel)target;
            _propertyGridViewModel = (IConcurrentPropertyGridViewModel)target;
            _notifier = (INotifyPropertyChanged)target;
            _notifier.PropertyChanged += OnInnerPropertyChanged;
        }

        public ObjectDescription ObjectDescription
        {
            get
            {
                string methodName = "Eldeza.IfcMapping.Visualization.Implementation.ViewModel.ConcurrentIfcMappingProfilePropertyGridViewModel.get_ObjectDescription";
                var arguments = new StringBuilder();
                // Getters take no arguments, so the logged argument text is empty.
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                var stopwatch = Stopwatch.StartNew();
                try
                {
                    // Forwarded to the property-grid view of the target; the profile-specific view
                    // is not involved in this member.
                    ObjectDescription result = _propertyGridViewModel.ObjectDescription;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
            set
            {
                string methodName = "Eldeza.IfcMapping.Visualization.Implementation.ViewModel.ConcurrentIfcMappingProfilePropertyGridViewModel.set_ObjectDescription";
                var arguments = new StringBuilder();
                // The incoming value is formatted into the argument text before the call is
                // forwarded, so a failing setter still has its value logged.
                arguments.Append($"Eldeza.PropertyPage.Interfaces.ObjectDescription? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                var stopwatch = Stopwatch.StartNew();
                try
                {
                    _propertyGridViewModel.ObjectDescription = value;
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

        public PropertyGridEditorResolver PropertyGridEditorResolver
        {
            get
            {
                string methodName = "Eldeza.IfcMapping.Visualization.Implementation.ViewModel.ConcurrentIfcMappingProfilePropertyGridViewModel.get_PropertyGridEditorResolver";
                var arguments = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                var stopwatch = Stopwatch.StartNew();
                try
                {
                    // Read from the target on every call and never cached by the wrapper.
                    PropertyGridEditorResolver result = _propertyGridViewModel.PropertyGridEditorResolver;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
        }
    }
}
