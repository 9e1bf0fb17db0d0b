/*
 * Wraps an existing counters view model so that each interface member forwards to it, logging
 * around the call. Each forwarded member logs its name and argument text at Debug level, times
 * only the inner call with a stopwatch, and then logs the return value, if any, and the elapsed
 * milliseconds. A failure is logged at Warning level and rethrown unchanged. The CounterSelected
 * event is relayed rather than forwarded. The constructor subscribes once to the inner event,
 * handlers added through the proxy go to a private event of its own, and each inner raise is
 * re-raised with the proxy as sender.
 */
namespace Eldeza.TableView.Visualization.Implementation
{
    using System.Collections.Generic;
    using global::Eldeza.ModelsRepository.DataProvider;
    using global::Eldeza.TableView.Visualization.ViewModels;
    using global::Eldeza.Windows.Input.TreeViewItem;
    using global::Prisarix.Common.Logging;
    
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these bodies, so stepping into a member
    /// lands in the wrapped implementation instead.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough, global::Eldeza.Interceptors.InterceptorProxyClass]
    internal sealed class CallLoggerForTableViewCountersViewModel : ITableViewCountersViewModel
    {
        /// <summary>
        /// The wrapped view model that receives every forwarded get, set and event call. It is
        /// assigned once in the constructor, after a null guard, so it is never null afterwards.
        /// </summary>
        private readonly ITableViewCountersViewModel __item0;
        private readonly ILogger _logger;
        
        /// <summary>
        /// Holds only the handlers subscribed through this proxy; the wrapped object's own handler
        /// list is separate and contains just the relay method below.
        /// </summary>
        private event global::System.EventHandler<GroupCounter> Eldeza_TableView_Visualization_ViewModels_ITableViewCountersViewModel_CounterSelected;
        /// <summary>
        /// Implemented explicitly, so subscribers reach it only through an
        /// ITableViewCountersViewModel reference.
        /// </summary>
        event global::System.EventHandler<GroupCounter> ITableViewCountersViewModel.CounterSelected
        {
            add
            {
                const string __methodName = "Eldeza.TableView.Visualization.Implementation.TableViewCountersViewModel.add_CounterSelected";
                var __argumentsBuilder = new global::System.Text.StringBuilder();
                // Interpolating a delegate calls its ToString, which gives the delegate type name
                // rather than the target method; a null handler formats as an empty string.
                __argumentsBuilder.Append($"System.EventHandler<Eldeza.TableView.Visualization.GroupCounter> value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
                // The stopwatch starts after the entry log, so the elapsed time excludes logging.
                // ElapsedMilliseconds truncates, so a 0.7 ms call is logged as 0.
                var __sw = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                // Adds to this proxy's private event, not to the wrapped object's event, which
                // keeps its single relay subscription made in the constructor.
                Eldeza_TableView_Visualization_ViewModels_ITableViewCountersViewModel_CounterSelected += value;
                    __sw.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __sw.ElapsedMilliseconds);
                }
                catch(global::System.Exception __exception)
                {
                    // No elapsed time is logged on failure. The bare throw rethrows the same
                    // exception and keeps its original stack trace.
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
            remove
            {
                const string __methodName = "Eldeza.TableView.Visualization.Implementation.TableViewCountersViewModel.remove_CounterSelected";
                var __argumentsBuilder = new global::System.Text.StringBuilder();
                __argumentsBuilder.Append($"System.EventHandler<Eldeza.TableView.Visualization.GroupCounter> value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
                var __sw = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                // Under C# delegate rules, removing a handler that was never added leaves the list
                // unchanged and does not throw.
                Eldeza_TableView_Visualization_ViewModels_ITableViewCountersViewModel_CounterSelected -= value;
                    __sw.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __sw.ElapsedMilliseconds);
                }
                catch(global::System.Exception __exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }
        
        /// <summary>
        /// Relays each CounterSelected raised by the wrapped object. The sender is replaced with
        /// this proxy, so subscribers never see the inner instance. The null-conditional call skips
        /// raising when nobody has subscribed through the proxy.
        /// </summary>
        private void Eldeza_TableView_Visualization_ViewModels_ITableViewCountersViewModel_EventHandler_CounterSelected(object sender, GroupCounter e)
        {
            Eldeza_TableView_Visualization_ViewModels_ITableViewCountersViewModel_CounterSelected?.Invoke(this, e);
        }

        /// <summary>
        /// Both guards run before any field is set. After the subscription at the end, the wrapped
        /// object holds a reference to this proxy through the relay handler.
        /// </summary>
        internal CallLoggerForTableViewCountersViewModel(ITableViewCountersViewModel __value, ILogger logger)
        {
            global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
            __item0.CounterSelected += Eldeza_TableView_Visualization_ViewModels_ITableViewCountersViewModel_EventHandler_CounterSelected;
        }
        public global::System.Collections.Generic.IReadOnlyList<ITreeListBoxItem> Counters
        {
            get
            {
                const string __methodName = "Eldeza.TableView.Visualization.Implementation.TableViewCountersViewModel.get_Counters";
                var __argumentsBuilder = new global::System.Text.StringBuilder();
                // Getters take no arguments, so the Arguments placeholder is filled with an empty
                // string.
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
                var __sw = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                var __result = __item0.Counters;
                    __sw.Stop();
                    // The result object itself is handed to the logger, so how the list appears in
                    // the log depends on the logger's rendering, not on this code.
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __sw.ElapsedMilliseconds);
                    return __result;
                }
                catch(global::System.Exception __exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }
        public ITreeListBoxItem? SelectedItem
        {
            get
            {
                const string __methodName = "Eldeza.TableView.Visualization.Implementation.TableViewCountersViewModel.get_SelectedItem";
                var __argumentsBuilder = new global::System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
                var __sw = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                var __result = __item0.SelectedItem;
                    __sw.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __sw.ElapsedMilliseconds);
                    return __result;
                }
                catch(global::System.Exception __exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
            set
            {
                const string __methodName = "Eldeza.TableView.Visualization.Implementation.TableViewCountersViewModel.set_SelectedItem";
                var __argumentsBuilder = new global::System.Text.StringBuilder();
                // A null selection formats as empty text, giving "value =  " in the log.
                __argumentsBuilder.Append($"Eldeza.Windows.Input.TreeViewItem.ITreeListBoxItem? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
                var __sw = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                // Any change notification that follows the assignment comes from the wrapped
                // object, not from this proxy.
                __item0.SelectedItem = value;
                    __sw.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __sw.ElapsedMilliseconds);
                }
                catch(global::System.Exception __exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }
        public CountersNames CountersNames
        {
            get
            {
                const string __methodName = "Eldeza.TableView.Visualization.Implementation.TableViewCountersViewModel.get_CountersNames";
                var __argumentsBuilder = new global::System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
                var __sw = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                var __result = __item0.CountersNames;
                    __sw.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __sw.ElapsedMilliseconds);
                    return __result;
                }
                catch(global::System.Exception __exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }
        public InstanceId GlobalCounterId
        {
            get
            {
                const string __methodName = "Eldeza.TableView.Visualization.Implementation.TableViewCountersViewModel.get_GlobalCounterId";
                var __argumentsBuilder = new global::System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
                var __sw = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                // The identifier is read from the wrapped object on each get; nothing is cached
                // here.
                var __result = __item0.GlobalCounterId;
                    __sw.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __sw.ElapsedMilliseconds);
                    return __result;
                }
                catch(global::System.Exception __exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }
    }
}
