/*
 * Wraps one object that implements both the concurrent product properties view model interface and
 * INotifyPropertyChanged, and logs every member call that passes through it. Each getter, setter
 * and event accessor logs its name and arguments at Debug, times the forwarded call with a
 * Stopwatch, logs the result and elapsed milliseconds, and on an exception logs a Warning and
 * rethrows. The constructor subscribes to the wrapped object's PropertyChanged and re-raises each
 * notification from the proxy's own event. Subscribers therefore attach to the proxy, never
 * directly to the wrapped object.
 */
#nullable enable
#pragma warning disable
namespace Eldeza.ProjectExplorer.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using Eldeza.Windows.Input.TreeViewItem;
    using Eldeza.ProjectExplorer.ViewModels.TreeItems;
    using System.Windows.Input;
    using Eldeza.Interceptors;
    using Prisarix.Common.Logging;
    using System.Text;

    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these forwarding bodies, so stepping into a
    /// property lands in the wrapped implementation instead.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [Eldeza.Interceptors.InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentProductPropertiesViewModel : Eldeza.ProjectExplorer.ViewModels.IConcurrentProductPropertiesViewModel, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// The same instance as __item1, seen through the view model interface; all property reads
        /// and writes go here.
        /// </summary>
        private readonly Eldeza.ProjectExplorer.ViewModels.IConcurrentProductPropertiesViewModel __item0;
        /// <summary>
        /// Used only to subscribe to change notifications in the constructor.
        /// </summary>
        private readonly System.ComponentModel.INotifyPropertyChanged __item1;
        private readonly ILogger _logger;
        /// <summary>
        /// Holds the handlers added through the proxy. Only the proxy's own relay method raises it,
        /// so handlers never land on the wrapped object's event.
        /// </summary>
        private event System.ComponentModel.PropertyChangedEventHandler? System_ComponentModel_INotifyPropertyChanged_PropertyChanged;
        /// <summary>
        /// Explicit implementation: callers must go through an INotifyPropertyChanged reference to
        /// subscribe, and each add or remove is logged like a property call.
        /// </summary>
        event System.ComponentModel.PropertyChangedEventHandler? System.ComponentModel.INotifyPropertyChanged.PropertyChanged
        {
            add
            {
                const string methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentProductPropertiesViewModel.add_PropertyChanged";
                StringBuilder arguments = new StringBuilder();
                // Interpolating a delegate prints its ToString result, normally the delegate type
                // name, not the target method; a null handler prints as empty text.
                arguments.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");

                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                var stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Adding null leaves the invocation list unchanged and does not throw.
                    System_ComponentModel_INotifyPropertyChanged_PropertyChanged += value;
                    stopwatch.Stop();

                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                }
                catch (System.Exception ex)
                {
                    // The Stopwatch is not stopped on this path and no elapsed time is logged;
                    // only the method name and exception are written.
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                    // A bare throw rethrows the original exception with its stack trace intact, so
                    // callers see the same failure as without the proxy.
                    throw;
                }
            }

            remove
            {
                const string methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentProductPropertiesViewModel.remove_PropertyChanged";
                StringBuilder arguments = new StringBuilder();
                arguments.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");

                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                var stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Removing a handler that was never added, or null, leaves the list unchanged.
                    System_ComponentModel_INotifyPropertyChanged_PropertyChanged -= value;
                    stopwatch.Stop();

                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                }
                catch (System.Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Relays the wrapped object's notifications, passing this as sender so listeners see the
        /// proxy rather than the inner object; the event args, and so the property name, pass
        /// through unchanged.
        /// </summary>
        private void System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The null-conditional call makes a notification with no subscribers a no-op.
            System_ComponentModel_INotifyPropertyChanged_PropertyChanged?.Invoke(this, e);
        }

        /// <summary>
        /// __value must implement both interfaces. Both null checks run before any field is set, so
        /// a null argument fails before any cast or subscription.
        /// </summary>
        internal CallLoggerForConcurrentProductPropertiesViewModel(object __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;
            // If __value lacks either interface, this cast or the next throws InvalidCastException
            // and the constructor fails.
            this.__item0 = (Eldeza.ProjectExplorer.ViewModels.IConcurrentProductPropertiesViewModel)__value;
            this.__item1 = (System.ComponentModel.INotifyPropertyChanged)__value;

            // After this subscription, the wrapped object's event holds a reference to the proxy,
            // so the proxy stays reachable as long as the wrapped object is.
            this.__item1.PropertyChanged += this.System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged;
        }

        public System.Windows.Input.ICommand MoveUpCommand
        {
            get
            {
                // The logged name refers to the wrapped type's accessor, get_MoveUpCommand, so
                // logs read as calls on that type rather than on the proxy.
                const string methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentProductPropertiesViewModel.get_MoveUpCommand";
                // Getters take no arguments, so this builder stays empty and the Arguments
                // placeholder is logged as empty text.
                StringBuilder arguments = new StringBuilder();

                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                var stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Reads the command from the wrapped object on every call; the proxy caches
                    // nothing, so a replaced command is seen at once.
                    var returnValue = this.__item0.MoveUpCommand;
                    stopwatch.Stop();

                    // ElapsedMilliseconds is a whole number that truncates, so a read taking 0.7
                    // ms is logged as 0.
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

                    return returnValue;
                }
                catch (System.Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                    throw;
                }
            }
        }

        public System.Windows.Input.ICommand MoveDownCommand
        {
            get
            {
                const string methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentProductPropertiesViewModel.get_MoveDownCommand";
                StringBuilder arguments = new StringBuilder();

                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                var stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Same forwarding pattern as MoveUpCommand: read, stop timing, log, return.
                    var returnValue = this.__item0.MoveDownCommand;
                    stopwatch.Stop();

                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

                    return returnValue;
                }
                catch (System.Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                    throw;
                }
            }
        }

        public System.Collections.Generic.IReadOnlyList<Eldeza.ProjectExplorer.ViewModels.TreeItems.PropertyGroupTreeItem> RepresentedPropertiesGroups
        {
            get
            {
                const string methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentProductPropertiesViewModel.get_RepresentedPropertiesGroups";
                StringBuilder arguments = new StringBuilder();

                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                var stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // The list is returned as is, without copying, so the caller shares the
                    // wrapped object's collection.
                    var returnValue = this.__item0.RepresentedPropertiesGroups;
                    stopwatch.Stop();

                    // The list object itself is passed as the ReturnValue argument; how its items
                    // appear depends on how the logger renders collections.
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

                    return returnValue;
                }
                catch (System.Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                    throw;
                }
            }
        }

        public string AppliedFilter
        {
            get
            {
                const string methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentProductPropertiesViewModel.get_AppliedFilter";
                StringBuilder arguments = new StringBuilder();

                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                var stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // The filter text returned by the wrapped object appears in full in the Debug
                    // log on every read.
                    var returnValue = this.__item0.AppliedFilter;
                    stopwatch.Stop();

                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

                    return returnValue;
                }
                catch (System.Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                    throw;
                }
            }

            set
            {
                const string methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentProductPropertiesViewModel.set_AppliedFilter";
                StringBuilder arguments = new StringBuilder();
                // The new filter is logged before it is applied, so the entry appears even when
                // the assignment then throws.
                arguments.Append($"string value = {value} ");

                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                var stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Any change notification the wrapped setter raises comes back through the
                    // relay method, so subscribers of the proxy receive it during this call.
                    this.__item0.AppliedFilter = value;
                    stopwatch.Stop();

                    // Setters return nothing, so only the elapsed time is logged, not a value.
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                }
                catch (System.Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                    throw;
                }
            }
        }

        public Eldeza.Windows.Input.TreeViewItem.ITreeListBoxItem SelectedItem
        {
            get
            {
                const string methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentProductPropertiesViewModel.get_SelectedItem";
                StringBuilder arguments = new StringBuilder();

                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                var stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Returns whatever the wrapped object holds as selection, with no null check.
                    var returnValue = this.__item0.SelectedItem;
                    stopwatch.Stop();

                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

                    return returnValue;
                }
                catch (System.Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                    throw;
                }
            }

            set
            {
                const string methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentProductPropertiesViewModel.set_SelectedItem";
                StringBuilder arguments = new StringBuilder();
                // The log text labels the value as nullable; a null selection is logged as empty
                // text and is still forwarded unchanged.
                arguments.Append($"Eldeza.Windows.Input.TreeViewItem.ITreeListBoxItem? value = {value} ");

                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                var stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Selection changes go straight to the wrapped view model; notifications it
                    // raises reach the proxy's subscribers through the relay before this setter
                    // returns.
                    this.__item0.SelectedItem = value;
                    stopwatch.Stop();

                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                }
                catch (System.Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                    throw;
                }
            }
        }
    }
}
