/*
 * Acts as a logging proxy for a property grid view model, which must implement
 * IConcurrentPropertyGridViewModel, IConcurrentTableViewPropertyGridViewModel and
 * INotifyPropertyChanged together. The constructor casts one object to all three interfaces and
 * subscribes to its PropertyChanged event. Each notification is then re-raised from this proxy, so
 * handlers attached to the proxy see the wrapped model's changes. Property reads and writes, and
 * subscriptions to the proxy's own PropertyChanged event, are each logged on entry and on return
 * with the elapsed milliseconds. A call that throws is logged as a warning and rethrown.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.PropertyPage.Gui.PropertyGrid;
using Eldeza.PropertyPage.Interfaces;
using Eldeza.TableView.Visualization.ViewModels;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.TableView.Visualization.Implementation
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentTableViewPropertyGridViewModel : INotifyPropertyChanged, IConcurrentTableViewPropertyGridViewModel, IConcurrentPropertyGridViewModel
    {
        /// <summary>
        /// The three fields refer to the same wrapped object, each typed as one of its interfaces;
        /// the properties shown here read and write through this one.
        /// </summary>
        private readonly IConcurrentPropertyGridViewModel __item0;
        private readonly IConcurrentTableViewPropertyGridViewModel __item1;
        private readonly INotifyPropertyChanged __item2;
        private readonly ILogger _logger;

        /// <summary>
        /// The backing event for the explicitly implemented PropertyChanged; handlers registered on
        /// the proxy are stored here, not on the wrapped model.
        /// </summary>
        private event PropertyChangedEventHandler System_ComponentModel_INotifyPropertyChanged_PropertyChanged;

        /// <summary>
        /// Because the event is implemented explicitly, callers must subscribe through an
        /// INotifyPropertyChanged reference, and each add or remove is logged like any other call.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add
            {
                string methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentTableViewPropertyGridViewModel.add_PropertyChanged";
                StringBuilder arguments = new StringBuilder();
                arguments.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                Stopwatch stopwatch = Stopwatch.StartNew();
                try
                {
                    // Adding a handler changes only the proxy's own invocation list and leaves the
                    // wrapped model's event untouched, since the proxy already subscribed to that
                    // event once, in the constructor.
                    System_ComponentModel_INotifyPropertyChanged_PropertyChanged += value;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
            remove
            {
                string methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentTableViewPropertyGridViewModel.remove_PropertyChanged";
                StringBuilder arguments = new StringBuilder();
                arguments.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                Stopwatch stopwatch = Stopwatch.StartNew();
                try
                {
                    // Removing a handler that was never added leaves the list unchanged without
                    // throwing, as with any delegate subtraction, so the exit entry is still
                    // logged.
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
        /// Re-raises the wrapped model's notification with this proxy as the sender but with the
        /// original event args, so listeners get the same property name and can match the sender to
        /// the proxy they bound to. The null-conditional invoke does nothing while no handler is
        /// registered.
        /// </summary>
        private void System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            System_ComponentModel_INotifyPropertyChanged_PropertyChanged?.Invoke(this, e);
        }

        /// <summary>
        /// The constructor takes object rather than an interface because one instance must provide
        /// all three interfaces. If the object lacks any of them, its cast throws
        /// InvalidCastException before the subscription below is made.
        /// </summary>
        internal CallLoggerForConcurrentTableViewPropertyGridViewModel(object __value, ILogger logger)
        {
            ThrowIf.Argument.IsNull(__value, nameof(__value));
            ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;
            __item0 = (IConcurrentPropertyGridViewModel)__value;
            __item1 = (IConcurrentTableViewPropertyGridViewModel)__value;
            __item2 = (INotifyPropertyChanged)__value;
            // Subscribing last means forwarding starts only after every field has been set. From
            // this point the wrapped model holds a delegate to this proxy, which keeps the proxy
            // reachable while the subscription stands.
            __item2.PropertyChanged += System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged;
        }

        public ObjectDescription ObjectDescription
        {
            get
            {
                string methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentTableViewPropertyGridViewModel.get_ObjectDescription";
                StringBuilder arguments = new StringBuilder();
                // The getter takes no arguments, so nothing is appended and the argument part of
                // the entry log has no content.
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                Stopwatch stopwatch = Stopwatch.StartNew();
                try
                {
                    ObjectDescription result = __item0.ObjectDescription;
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
                string methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentTableViewPropertyGridViewModel.set_ObjectDescription";
                StringBuilder arguments = new StringBuilder();
                arguments.Append($"Eldeza.PropertyPage.Interfaces.ObjectDescription? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                Stopwatch stopwatch = Stopwatch.StartNew();
                try
                {
                    // The value is assigned on the wrapped model, and because a setter returns
                    // nothing, the exit entry carries only the duration.
                    __item0.ObjectDescription = value;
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
        /// Only a getter is exposed, and it forwards to the wrapped model on every read rather than
        /// caching the resolver.
        /// </summary>
        public PropertyGridEditorResolver PropertyGridEditorResolver
        {
            get
            {
                string methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentTableViewPropertyGridViewModel.get_PropertyGridEditorResolver";
                StringBuilder arguments = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                Stopwatch stopwatch = Stopwatch.StartNew();
                try
                {
                    PropertyGridEditorResolver result = __item0.PropertyGridEditorResolver;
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
