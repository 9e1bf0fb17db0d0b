/*
 * Wraps a single view model object so that each call made through the wrapper leaves a timed trace
 * in the log, while the results and side effects stay those of the wrapped object. Construction
 * must finish first: it checks both arguments, stores the logger, casts the object to each
 * interface and then subscribes a relay to its property notifications. After that, the wrapper's
 * own handler list is its only changing state. Every other member passes the call through: it
 * builds a method name and argument text, logs, times the forwarded call and logs again. Change
 * notifications travel the other way, from the wrapped object through the relay to handlers
 * attached to the wrapper.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.ComponentModel;
using System.Threading.Tasks;

#nullable enable

namespace Eldeza.TableView.Visualization.Implementation
{
    /// <summary>
    /// Logging proxy over one object that must implement all five interfaces below. Every member
    /// forwards to that same object through a typed field, logs the call and its arguments, then
    /// logs the result and elapsed milliseconds, or logs the exception and rethrows it. The
    /// debugger steps over this wrapper's own code.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    internal sealed class CallLoggerForConcurrentEditTableViewProfileViewModel : Eldeza.TableView.Visualization.ViewModels.IConcurrentEditTableViewProfileViewModel, Eldeza.TemplateConfigurationTreeView.IConcurrentEditTemplateConfigurationTreeViewModel, System.ComponentModel.INotifyPropertyChanged, Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.TableView.TableViewProfile>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, Eldeza.EventBroker.Strategies.IUIThreadRaiseExecutorStrategy>, Eldeza.EventBroker.IConcurrentEventSubscriber
    {
        /// <summary>
        /// The five fields all point to the same instance, cast to each interface once in the
        /// constructor. Each member reads through the field typed for the interface it belongs to.
        /// </summary>
        private readonly Eldeza.TableView.Visualization.ViewModels.IConcurrentEditTableViewProfileViewModel __item0;
        /// <summary>
        /// Only GetCurrentState and ModalWindowService read through this field.
        /// </summary>
        private readonly Eldeza.TemplateConfigurationTreeView.IConcurrentEditTemplateConfigurationTreeViewModel __item1;
        private readonly Eldeza.EventBroker.IConcurrentEventSubscriber __item2;
        /// <summary>
        /// Only OnRaise reads through this field. The four type arguments are part of the
        /// interface's identity, so the constructor's cast succeeds only if the wrapped object
        /// implements the generic interface with exactly these arguments.
        /// </summary>
        private readonly Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.TableView.TableViewProfile>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, Eldeza.EventBroker.Strategies.IUIThreadRaiseExecutorStrategy> __item3;
        /// <summary>
        /// Read once, in the constructor, to attach the relay handler. No member forwards a call
        /// through it.
        /// </summary>
        private readonly System.ComponentModel.INotifyPropertyChanged __item4;

        /// <summary>
        /// Receives Debug entries for calls and returns, and Warning entries for exceptions.
        /// </summary>
        private readonly Prisarix.Common.Logging.ILogger _logger;

        /// <summary>
        /// Handlers attached to the wrapper are kept here, not on the wrapped object. That way each
        /// notification reaches them with the wrapper as sender.
        /// </summary>
        private event System.ComponentModel.PropertyChangedEventHandler System_ComponentModel_INotifyPropertyChanged_PropertyChanged;
        /// <summary>
        /// Implemented explicitly, so handlers can be attached only through an
        /// INotifyPropertyChanged reference. Code that holds the wrapper by its class type cannot
        /// use += on PropertyChanged directly. Attaching and detaching are themselves logged like
        /// any other call.
        /// </summary>
        event System.ComponentModel.PropertyChangedEventHandler System.ComponentModel.INotifyPropertyChanged.PropertyChanged
        {
            // Each attach writes a call entry and a return entry at Debug level, or a call entry
            // and a Warning if adding the handler fails.
            add
            {
                // The logged name uses the wrapped type's name, not the wrapper's, so log entries
                // are attributed to the model.
                var __methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentEditTableViewProfileViewModel.add_PropertyChanged";
                // The builder collects one segment per parameter, each ending in a space. With a
                // single parameter, the logged Arguments text is exactly that one segment.
                var __sb = new System.Text.StringBuilder();
                // Interpolation uses the handler's ToString, which is its delegate type name. A
                // null handler prints as an empty value.
                __sb.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
                // The argument text is fully built before Debug is called, so the interpolation
                // and ToString work happen whether or not Debug output is enabled. The named
                // placeholders are filled by the trailing arguments in order.
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
                // The stopwatch starts only after the call entry is written, so the time spent
                // logging arguments is not counted.
                var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
                // The try block covers only the forwarded step and the return entry. An exception
                // thrown while building or writing the call entry above escapes without a Warning
                // entry.
                try
                {
                    // This only changes the wrapper's own handler list. The wrapped object's
                    // handlers are untouched.
                    this.System_ComponentModel_INotifyPropertyChanged_PropertyChanged += value;
                    // The stopwatch stops before the return is logged, so the reported time covers
                    // only the forwarded call.
                    __stopwatch.Stop();
                    // ElapsedMilliseconds is a whole number truncated toward zero. A handler
                    // change that takes 0.8 ms logs as 0 ms, and one that takes 2.6 ms logs as 2
                    // ms.
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
                }
                catch (System.Exception __exception)
                {
                    // On failure no duration is logged. "throw;" rethrows the same exception with
                    // its original stack trace.
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
            // Mirrors the add accessor, with the same log format and timing but a remove_ name.
            remove
            {
                var __methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentEditTableViewProfileViewModel.remove_PropertyChanged";
                var __sb = new System.Text.StringBuilder();
                // Removal matches by delegate equality, so the same method on the same target as
                // an earlier add detaches it. If a handler was added twice, one remove takes off
                // only its last occurrence.
                __sb.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
                // Each call gets a new Stopwatch held in a local, so concurrent calls never share
                // timing state.
                var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Removing a handler that was never added leaves the list unchanged and does
                    // not throw.
                    this.System_ComponentModel_INotifyPropertyChanged_PropertyChanged -= value;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
                }
                catch (System.Exception __exception)
                {
                    // If the logger throws while writing this Warning, that new exception replaces
                    // the original one, because the rethrow below is never reached.
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }
        /// <summary>
        /// Attached to the wrapped object's PropertyChanged in the constructor. It re-raises each
        /// change from the wrapper.
        /// </summary>
        private void System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The sender is replaced with this, so listeners bound to the wrapper see it as the
            // source. The event args are passed through as is. When nothing is attached, the
            // null-conditional call does nothing.
            this.System_ComponentModel_INotifyPropertyChanged_PropertyChanged?.Invoke(this, e);
        }

        /// <summary>
        /// The argument is taken as object and cast to each interface. If it lacks any of them, an
        /// InvalidCastException is thrown and no wrapper is built.
        /// </summary>
        internal CallLoggerForConcurrentEditTableViewProfileViewModel(object __value, Prisarix.Common.Logging.ILogger logger)
        {
            // Null is rejected before any cast. A null would otherwise pass through the casts and
            // fail only at the event subscription.
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            // Checked for the same reason as the wrapped object: every member calls the logger
            // with no null test of its own.
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            // Stored before the casts. If a cast below throws, the half-built wrapper is never
            // handed out, so storing the logger first has no visible effect.
            _logger = logger;
            // All casts must succeed before the subscription below. On failure, no handler is left
            // attached to the wrapped object.
            __item0 = (Eldeza.TableView.Visualization.ViewModels.IConcurrentEditTableViewProfileViewModel)__value;
            __item1 = (Eldeza.TemplateConfigurationTreeView.IConcurrentEditTemplateConfigurationTreeViewModel)__value;
            // This cast makes the non-generic subscriber interface a requirement for construction
            // as well.
            __item2 = (Eldeza.EventBroker.IConcurrentEventSubscriber)__value;
            __item3 = (Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.TableView.TableViewProfile>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, Eldeza.EventBroker.Strategies.IUIThreadRaiseExecutorStrategy>)__value;
            __item4 = (System.ComponentModel.INotifyPropertyChanged)__value;
            // From here the wrapped object holds a reference to the wrapper through this handler.
            // Nothing shown detaches it, so the wrapper stays reachable for as long as the wrapped
            // object keeps the handler.
            __item4.PropertyChanged += this.System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged;
        }
        /// <summary>
        /// Forwards through the tree view interface, not the profile view model interface.
        /// </summary>
        public Eldeza.TemplateConfigurationTreeView.ITemplateConfigurationState GetCurrentState()
        {
// Every logged name carries the wrapped type's full name plus the member name. Methods use their
// plain name, while property and event accessors use the get_, set_, add_ and remove_ prefixes.
var __methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentEditTableViewProfileViewModel.GetCurrentState";
            // Calls without parameters log an empty argument string.
            var __sb = new System.Text.StringBuilder();
            // With an empty builder, the Arguments placeholder receives an empty string, not null.
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Any exception from the wrapped GetCurrentState goes to the catch below, where it
                // is logged once as a Warning and then reaches the caller unchanged.
                var __result = __item1.GetCurrentState();
                __stopwatch.Stop();
                // The result is logged through its ToString or the logger's rendering. Returned
                // objects are not copied.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                // A null result from the wrapped call is logged and returned as null. This member
                // does no check of its own on the result.
                return __result;
            }
            catch (System.Exception __exception)
            {
                // The {@Exception} placeholder passes the exception object itself to the logger,
                // so how much detail is written depends on how the logger handles that
                // placeholder.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
        /// <summary>
        /// Entry point for data cache change events delivered to this subscriber.
        /// </summary>
        public System.Threading.Tasks.Task OnRaise(Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack)
        {
// Unlike the getters, this member takes an argument, so its call entry carries the pack's text.
var __methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentEditTableViewProfileViewModel.OnRaise";
            var __sb = new System.Text.StringBuilder();
// A null pack is not rejected here: it logs as an empty value and is still forwarded to the
// wrapped subscriber.
__sb.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack = {pack} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Only the synchronous part is timed and wrapped in the try block. Once the Task
                // is returned, a later fault or completion of that Task is neither logged nor
                // caught here.
                var __result = __item3.OnRaise(pack);
                // The measured time is how long the wrapped OnRaise took to hand back its Task.
                // For an async implementation, that is roughly the time up to its first await that
                // does not complete at once.
                __stopwatch.Stop();
                // The logged return value is the Task object itself, not the outcome of its work.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                // The same Task is returned, so a caller that awaits it sees the wrapped work's
                // own completion and exceptions.
                return __result;
            }
            catch (System.Exception __exception)
            {
                // Only exceptions thrown before a Task exists reach this catch, for example from a
                // wrapped OnRaise that is not async and throws directly.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
        /// <summary>
        /// Every property read is logged, including repeated reads made by WPF bindings. A bound
        /// view can therefore produce many Debug entries.
        /// </summary>
        public Eldeza.TableView.Visualization.ViewModels.IConcurrentTableViewPropertyGridViewModel PropertyGridViewModel
        {
            get
            {
// Like the other getters, the call entry has an empty Arguments value, and the return entry
// carries the value read.
var __methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentEditTableViewProfileViewModel.get_PropertyGridViewModel";
                var __sb = new System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
                var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // No caching: each read returns whatever the wrapped object returns at that
                    // moment.
                    var __result = __item0.PropertyGridViewModel;
                    __stopwatch.Stop();
                    // A null property value logs as a null return value and is passed on as null.
                    // No member of this class checks forwarded results.
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (System.Exception __exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }
        /// <summary>
        /// Read through the profile view model field and handed back without a wrapper, so calls
        /// made on the returned provider are not logged here.
        /// </summary>
        public Eldeza.WPF.Controls.MultiSelectTreeView.IContextMenuProvider ContextMenuProvider
        {
            get
            {
var __methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentEditTableViewProfileViewModel.get_ContextMenuProvider";
                var __sb = new System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
                var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // The reference returned is the one the wrapped getter produced at this read.
                    // It may differ between reads if the wrapped object swaps it.
                    var __result = __item0.ContextMenuProvider;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (System.Exception __exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }
        /// <summary>
        /// The list is returned as given by the wrapped object. Later changes to it are not logged.
        /// </summary>
        public System.Collections.Generic.IReadOnlyList<Eldeza.TableView.Visualization.TreeItems.ITableViewTreeItem> Profiles
        {
            // A second read logs again and asks the wrapped object again. Nothing from the first
            // read is reused.
            get
            {
var __methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentEditTableViewProfileViewModel.get_Profiles";
                var __sb = new System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
                var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var __result = __item0.Profiles;
                    __stopwatch.Stop();
                    // The list goes to the logger as a single value. Whether its items are spelled
                    // out depends on how the logger renders collections.
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (System.Exception __exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }
        /// <summary>
        /// SelectedTreeItem is the only property with a setter in this wrapper. Reads and writes
        /// log as separate get_ and set_ entries.
        /// </summary>
        public Eldeza.TableView.Visualization.TreeItems.ITableViewTreeItem SelectedTreeItem
        {
            get
            {
var __methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentEditTableViewProfileViewModel.get_SelectedTreeItem";
                var __sb = new System.Text.StringBuilder();
_logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
                var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Every read is forwarded, so a value set through this wrapper and one set
                    // directly on the wrapped object are seen alike.
                    var __result = __item0.SelectedTreeItem;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (System.Exception __exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
            // The value is forwarded unchanged, including null. Any PropertyChanged this triggers
            // on the wrapped object reaches wrapper listeners through the relay handler.
            set
            {
var __methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentEditTableViewProfileViewModel.set_SelectedTreeItem";
                var __sb = new System.Text.StringBuilder();
// If the item type does not override ToString, the segment shows the item's runtime type name, so
// two different items may log identically.
__sb.Append($"Eldeza.TableView.Visualization.TreeItems.ITableViewTreeItem? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
                var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // The wrapper keeps no copy of the value. If the wrapped setter throws, a
                    // Warning is logged and the exception is rethrown.
                    __item0.SelectedTreeItem = value;
                    __stopwatch.Stop();
                    // Setters have no result, so only the duration is logged.
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
                }
                catch (System.Exception __exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }
        /// <summary>
        /// A listener on the wrapper learns of a change to this flag only when the wrapped object
        /// raises PropertyChanged for it and the relay passes that on.
        /// </summary>
        public bool DataLoaded
        {
            get
            {
var __methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentEditTableViewProfileViewModel.get_DataLoaded";
                var __sb = new System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
                var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Reflects the wrapped object's loading state at the moment of the read.
                    var __result = __item0.DataLoaded;
                    __stopwatch.Stop();
                    // The bool is passed to the logger as the return value, after the stopwatch
                    // has stopped.
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (System.Exception __exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }
        /// <summary>
        /// The command object is handed out as is. Its Execute and CanExecute calls go straight to
        /// the wrapped object's command and are not logged by this wrapper.
        /// </summary>
        public Eldeza.Windows.Input.RelayCommand UpColumnCommand
        {
            get
            {
var __methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentEditTableViewProfileViewModel.get_UpColumnCommand";
                var __sb = new System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
                var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // This is the first of 20 RelayCommand getters with the same shape. Reading
                    // all of them once writes 40 Debug entries, two per property.
                    var __result = __item0.UpColumnCommand;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (System.Exception __exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }
        /// <summary>
        /// Returns whatever command instance the wrapped object holds at this moment. If that
        /// instance is later replaced, earlier callers keep the old one.
        /// </summary>
        public Eldeza.Windows.Input.RelayCommand DownColumnCommand
        {
            get
            {
var __methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentEditTableViewProfileViewModel.get_DownColumnCommand";
                var __sb = new System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
                var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var __result = __item0.DownColumnCommand;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (System.Exception __exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }
        /// <summary>
        /// A null command from the wrapped object is logged and returned unchanged. The wrapper
        /// supplies no default.
        /// </summary>
        public Eldeza.Windows.Input.RelayCommand AddColumnCommand
        {
            get
            {
var __methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentEditTableViewProfileViewModel.get_AddColumnCommand";
                var __sb = new System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
                var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var __result = __item0.AddColumnCommand;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (System.Exception __exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }
        /// <summary>
        /// Getter only, so the command instance cannot be replaced through the wrapper.
        /// </summary>
        public Eldeza.Windows.Input.RelayCommand AddGroupCommand
        {
            get
            {
var __methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentEditTableViewProfileViewModel.get_AddGroupCommand";
                var __sb = new System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
                var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var __result = __item0.AddGroupCommand;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (System.Exception __exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }
        /// <summary>
        /// The logged name is a fixed string ending in get_AddSubgroupCommand. Renaming the
        /// property means changing this string too, since nothing derives one from the other.
        /// </summary>
        public Eldeza.Windows.Input.RelayCommand AddSubgroupCommand
        {
            get
            {
var __methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentEditTableViewProfileViewModel.get_AddSubgroupCommand";
                var __sb = new System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
                var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var __result = __item0.AddSubgroupCommand;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (System.Exception __exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }
        /// <summary>
        /// Each read creates a new StringBuilder and Stopwatch, even though the argument text of a
        /// getter always stays empty.
        /// </summary>
        public Eldeza.Windows.Input.RelayCommand AddFilterCommand
        {
            get
            {
var __methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentEditTableViewProfileViewModel.get_AddFilterCommand";
                var __sb = new System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
                var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var __result = __item0.AddFilterCommand;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (System.Exception __exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }
        /// <summary>
        /// Read through the profile view model field, like every command property in this class.
        /// </summary>
        public Eldeza.Windows.Input.RelayCommand AddLinkedObjectFilterCommand
        {
            get
            {
var __methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentEditTableViewProfileViewModel.get_AddLinkedObjectFilterCommand";
                var __sb = new System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
                var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var __result = __item0.AddLinkedObjectFilterCommand;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (System.Exception __exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }
        /// <summary>
        /// If the wrapped getter throws, neither a return entry nor a duration is logged. The
        /// Warning is the only entry after the call entry.
        /// </summary>
        public Eldeza.Windows.Input.RelayCommand AddFamilyFilterCommand
        {
            get
            {
var __methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentEditTableViewProfileViewModel.get_AddFamilyFilterCommand";
                var __sb = new System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
                var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var __result = __item0.AddFamilyFilterCommand;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (System.Exception __exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }
        /// <summary>
        /// A read that finishes in under a millisecond, as a plain property access often does, logs
        /// as 0 ms.
        /// </summary>
        public Eldeza.Windows.Input.RelayCommand RemoveColumnCommand
        {
            get
            {
var __methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentEditTableViewProfileViewModel.get_RemoveColumnCommand";
                var __sb = new System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
                var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var __result = __item0.RemoveColumnCommand;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (System.Exception __exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }
        /// <summary>
        /// This getter does nothing beyond logging and forwarding. Any other effect of the read
        /// comes from the wrapped getter.
        /// </summary>
        public Eldeza.Windows.Input.RelayCommand RemoveGroupCommand
        {
            get
            {
var __methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentEditTableViewProfileViewModel.get_RemoveGroupCommand";
                var __sb = new System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
                var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var __result = __item0.RemoveGroupCommand;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (System.Exception __exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }
        /// <summary>
        /// The group up and down commands are separate properties from the column up and down
        /// commands, and each is forwarded to its own property on the wrapped object.
        /// </summary>
        public Eldeza.Windows.Input.RelayCommand UpGroupCommand
        {
            get
            {
var __methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentEditTableViewProfileViewModel.get_UpGroupCommand";
                var __sb = new System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
                var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var __result = __item0.UpGroupCommand;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (System.Exception __exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }
        public Eldeza.Windows.Input.RelayCommand DownGroupCommand
        {
            get
            {
var __methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentEditTableViewProfileViewModel.get_DownGroupCommand";
                var __sb = new System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
                var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var __result = __item0.DownGroupCommand;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (System.Exception __exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }
        /// <summary>
        /// RemoveFilterCommand and RemoveFilterByFamilyCommand below are two separate forwarded
        /// properties, logged under distinct names.
        /// </summary>
        public Eldeza.Windows.Input.RelayCommand RemoveFilterCommand
        {
            get
            {
var __methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentEditTableViewProfileViewModel.get_RemoveFilterCommand";
                var __sb = new System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
                var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var __result = __item0.RemoveFilterCommand;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (System.Exception __exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }
        public Eldeza.Windows.Input.RelayCommand RemoveFilterByFamilyCommand
        {
            get
            {
var __methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentEditTableViewProfileViewModel.get_RemoveFilterByFamilyCommand";
                var __sb = new System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
                var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var __result = __item0.RemoveFilterByFamilyCommand;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (System.Exception __exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }
        /// <summary>
        /// The wrapper keeps nothing between reads of the copy and paste commands. Any copied state
        /// lives in the wrapped object or its commands.
        /// </summary>
        public Eldeza.Windows.Input.RelayCommand CopyGroupCommand
        {
            get
            {
var __methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentEditTableViewProfileViewModel.get_CopyGroupCommand";
                var __sb = new System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
                var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var __result = __item0.CopyGroupCommand;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (System.Exception __exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }
        /// <summary>
        /// Forwarded independently of CopyGroupCommand. The wrapper does not tie the two reads
        /// together.
        /// </summary>
        public Eldeza.Windows.Input.RelayCommand PasteGroupCommand
        {
            get
            {
var __methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentEditTableViewProfileViewModel.get_PasteGroupCommand";
                var __sb = new System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
                var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var __result = __item0.PasteGroupCommand;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (System.Exception __exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }
        public Eldeza.Windows.Input.RelayCommand CopyFilterCommand
        {
            get
            {
var __methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentEditTableViewProfileViewModel.get_CopyFilterCommand";
                var __sb = new System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
                var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var __result = __item0.CopyFilterCommand;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (System.Exception __exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }
        public Eldeza.Windows.Input.RelayCommand PasteFilterCommand
        {
            get
            {
var __methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentEditTableViewProfileViewModel.get_PasteFilterCommand";
                var __sb = new System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
                var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var __result = __item0.PasteFilterCommand;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (System.Exception __exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }
        /// <summary>
        /// Forwarded unchanged like every other command getter. The name is used only to pick the
        /// wrapped property and to label the log entries.
        /// </summary>
        public Eldeza.Windows.Input.RelayCommand CopyGroupReflectionCommand
        {
            get
            {
var __methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentEditTableViewProfileViewModel.get_CopyGroupReflectionCommand";
                var __sb = new System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
                var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var __result = __item0.CopyGroupReflectionCommand;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (System.Exception __exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }
        /// <summary>
        /// The paired copy command above is read through a separate getter. Each read logs on its
        /// own.
        /// </summary>
        public Eldeza.Windows.Input.RelayCommand PasteGroupReflectionCommand
        {
            get
            {
var __methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentEditTableViewProfileViewModel.get_PasteGroupReflectionCommand";
                var __sb = new System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
                var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var __result = __item0.PasteGroupReflectionCommand;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (System.Exception __exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }
        /// <summary>
        /// Forwards through the tree view interface, like GetCurrentState.
        /// </summary>
        public Eldeza.Core.Wpf.IModalWindowService ModalWindowService
        {
            // The service is returned as is, so dialogs opened through it are not logged by this
            // wrapper.
            get
            {
var __methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentEditTableViewProfileViewModel.get_ModalWindowService";
                var __sb = new System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
                var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var __result = __item1.ModalWindowService;
                    __stopwatch.Stop();
                    // A null service from the tree view model is logged and returned as null.
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (System.Exception __exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    // Because the exception is rethrown after the Warning, a caller that also
                    // catches and logs it will record it a second time.
                    throw;
                }
            }
        }
    }
}
