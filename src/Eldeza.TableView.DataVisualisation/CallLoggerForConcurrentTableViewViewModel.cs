/*
 * Wraps one object that acts as a table-view view model and event subscriber, and forwards each
 * shown member to it while writing debug log entries around the call. The constructor casts that
 * single object to six interfaces, keeps each cast in its own field, then hooks the object's three
 * events so they are raised again from the wrapper. Every forwarded accessor or method follows one
 * pattern: log the name and arguments, start a stopwatch, call through, then log the result and
 * the elapsed milliseconds, or log a warning and rethrow. Callers get the same values and
 * exceptions as from the wrapped object, but the wrapper is the event sender.
 */
namespace Eldeza.TableView.DataVisualisation;

using Eldeza.ProductSelectionSet;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.EventBroker.CadStrategies;
using Eldeza.TableView.DataVisualisation.ContextMenu;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using System.Data;
using System.Windows.Input;
using Prisarix.Common.Logging;

/// <summary>
/// DebuggerStepThrough makes the debugger step over these bodies, so stepping into a forwarded call
/// lands in the wrapped object's code and skips the logging steps.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentTableViewViewModel : global::Eldeza.TableView.DataVisualisation.IConcurrentTableViewViewModel, global::System.ComponentModel.INotifyPropertyChanged, global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.TableView.IProductTableViewChanged, global::Eldeza.TableView.DataVisualisation.ProductTableViewChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, global::Eldeza.EventBroker.IConcurrentEventSubscriber, global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.TableView.IProductTableViewChanged, global::Eldeza.TableView.DataVisualisation.TableViewRebuildResultEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.CadStrategies.IUIThreadRaiseExecutorStrategy>, global::Eldeza.EventBroker.IConcurrentEventSubscriber<object, global::Eldeza.ProductSelectionSet.SelectionSetChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.CadStrategies.IUIThreadRaiseExecutorStrategy>
{
    /// <summary>
    /// The constructor casts into this field, so the wrapped object must implement the non-generic
    /// subscriber interface or construction fails.
    /// </summary>
    private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber __item0;
    /// <summary>
    /// Target for the explicit OnRaise that receives product table view changes under the
    /// any-thread executor strategy.
    /// </summary>
    private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.TableView.IProductTableViewChanged, global::Eldeza.TableView.DataVisualisation.ProductTableViewChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item1;
    /// <summary>
    /// Target for the explicit OnRaise that receives rebuild results. Its strategy type names the
    /// UI thread raise executor, unlike __item1.
    /// </summary>
    private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.TableView.IProductTableViewChanged, global::Eldeza.TableView.DataVisualisation.TableViewRebuildResultEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.CadStrategies.IUIThreadRaiseExecutorStrategy> __item2;
    /// <summary>
    /// Target for the public OnRaise that takes selection-set changes, with an object-typed sender
    /// parameter.
    /// </summary>
    private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<object, global::Eldeza.ProductSelectionSet.SelectionSetChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.CadStrategies.IUIThreadRaiseExecutorStrategy> __item3;
    /// <summary>
    /// The view-model side of the wrapped object. All shown properties and both table events go
    /// through this field.
    /// </summary>
    private readonly global::Eldeza.TableView.DataVisualisation.IConcurrentTableViewViewModel __item4;
    /// <summary>
    /// Used only to hook PropertyChanged in the constructor. It refers to the same object as the
    /// other five fields.
    /// </summary>
    private readonly global::System.ComponentModel.INotifyPropertyChanged __item5;
    /// <summary>
    /// Receives every Debug and Warning entry. It is set once in the constructor, before any
    /// forwarded call can run.
    /// </summary>
    private readonly Prisarix.Common.Logging.ILogger _logger;
    /// <summary>
    /// Backing delegate for handlers attached to the wrapper. It holds the wrapper's own
    /// subscribers, not those of the wrapped object, and the relay method below raises it.
    /// </summary>
    private event EventHandler<global::Eldeza.TableView.DataVisualisation.TableUpdatedEventArgs> Eldeza_TableView_DataVisualisation_IConcurrentTableViewViewModel_TableUpdated;
    /// <summary>
    /// Subscribing here adds the handler only to the wrapper's private event. The handler still
    /// runs when the wrapped object raises TableUpdated, because the constructor already routes
    /// that event to the relay.
    /// </summary>
    event EventHandler<global::Eldeza.TableView.DataVisualisation.TableUpdatedEventArgs> global::Eldeza.TableView.DataVisualisation.IConcurrentTableViewViewModel.TableUpdated
    {
        add
        {
            // Hard-coded log key. It names the wrapped type rather than this class, so searching
            // the logs by that name finds calls made through the wrapper.
            var methodName = "Eldeza.TableView.DataVisualisation.ConcurrentTableViewViewModel.add_TableUpdated";
            var arguments = new System.Text.StringBuilder();
            // The delegate is formatted with its ToString, which for a delegate gives its type
            // name. The log shows which handler type was attached but not which method.
            arguments.Append($"System.EventHandler<Eldeza.TableView.DataVisualisation.TableUpdatedEventArgs>? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            // The stopwatch starts after the "is called" entry, so the logged time leaves out the
            // cost of writing that entry.
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Combines into a C# field-like event, whose add uses an atomic
                // compare-and-exchange loop, so subscriptions made at the same time from several
                // threads are not lost.
                Eldeza_TableView_DataVisualisation_IConcurrentTableViewViewModel_TableUpdated += value;
                stopwatch.Stop();
                // ElapsedMilliseconds is truncated to a whole number: an add that takes 0.7 ms
                // logs 0, and one that takes 1.9 ms logs 1.
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception __ex)
            {
                // On failure the stopwatch is never stopped and no elapsed time is logged; only
                // the method name and the exception are written.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                // A bare throw rethrows the same exception object with its original stack trace.
                throw;
            }
        }
        // Mirrors add. Removing a handler that was never added leaves the private event unchanged
        // and throws nothing, so the log shows a normal return.
        remove
        {
            var methodName = "Eldeza.TableView.DataVisualisation.ConcurrentTableViewViewModel.remove_TableUpdated";
            var arguments = new System.Text.StringBuilder();
            arguments.Append($"System.EventHandler<Eldeza.TableView.DataVisualisation.TableUpdatedEventArgs>? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                Eldeza_TableView_DataVisualisation_IConcurrentTableViewViewModel_TableUpdated -= value;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                throw;
            }
        }
    }
    /// <summary>
    /// The constructor attaches this relay to the wrapped object's TableUpdated. It drops the
    /// incoming sender and raises the event again with this wrapper as sender.
    /// </summary>
    private void Eldeza_TableView_DataVisualisation_IConcurrentTableViewViewModel_EventHandler_TableUpdated(object? sender, global::Eldeza.TableView.DataVisualisation.TableUpdatedEventArgs? e)
    {
        // The null-conditional Invoke reads the delegate once, so nothing runs when there are no
        // subscribers. A handler removed on another thread after that read may still be called
        // once. Relaying is not logged, unlike add and remove.
        Eldeza_TableView_DataVisualisation_IConcurrentTableViewViewModel_TableUpdated?.Invoke(this, e);
    }

    /// <summary>
    /// Separate backing delegate for missing-data updates. It uses the same TableUpdatedEventArgs
    /// type as TableUpdated, so the two events differ only in which wrapped event feeds them.
    /// </summary>
    private event EventHandler<global::Eldeza.TableView.DataVisualisation.TableUpdatedEventArgs> Eldeza_TableView_DataVisualisation_IConcurrentTableViewViewModel_MissingDataTableUpdated;
    /// <summary>
    /// Same logging and forwarding shape as TableUpdated. Handlers added here receive only the
    /// wrapped object's MissingDataTableUpdated raises.
    /// </summary>
    event EventHandler<global::Eldeza.TableView.DataVisualisation.TableUpdatedEventArgs> global::Eldeza.TableView.DataVisualisation.IConcurrentTableViewViewModel.MissingDataTableUpdated
    {
        add
        {
            var methodName = "Eldeza.TableView.DataVisualisation.ConcurrentTableViewViewModel.add_MissingDataTableUpdated";
            var arguments = new System.Text.StringBuilder();
            arguments.Append($"System.EventHandler<Eldeza.TableView.DataVisualisation.TableUpdatedEventArgs>? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                Eldeza_TableView_DataVisualisation_IConcurrentTableViewViewModel_MissingDataTableUpdated += value;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                throw;
            }
        }
        remove
        {
            var methodName = "Eldeza.TableView.DataVisualisation.ConcurrentTableViewViewModel.remove_MissingDataTableUpdated";
            var arguments = new System.Text.StringBuilder();
            arguments.Append($"System.EventHandler<Eldeza.TableView.DataVisualisation.TableUpdatedEventArgs>? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                Eldeza_TableView_DataVisualisation_IConcurrentTableViewViewModel_MissingDataTableUpdated -= value;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                throw;
            }
        }
    }
    /// <summary>
    /// Relay for MissingDataTableUpdated. The args object passes through unchanged, and it may be
    /// null, as the signature allows.
    /// </summary>
    private void Eldeza_TableView_DataVisualisation_IConcurrentTableViewViewModel_EventHandler_MissingDataTableUpdated(object? sender, global::Eldeza.TableView.DataVisualisation.TableUpdatedEventArgs? e)
    {
        Eldeza_TableView_DataVisualisation_IConcurrentTableViewViewModel_MissingDataTableUpdated?.Invoke(this, e);
    }

    /// <summary>
    /// Holds the wrapper's PropertyChanged subscribers. A binding that watches the wrapper gets
    /// notices because the wrapped object's PropertyChanged is relayed into this event.
    /// </summary>
    private event System.ComponentModel.PropertyChangedEventHandler System_ComponentModel_INotifyPropertyChanged_PropertyChanged;
    /// <summary>
    /// Explicit INotifyPropertyChanged implementation, reachable only through that interface.
    /// </summary>
    event System.ComponentModel.PropertyChangedEventHandler System.ComponentModel.INotifyPropertyChanged.PropertyChanged
    {
        add
        {
            var methodName = "Eldeza.TableView.DataVisualisation.ConcurrentTableViewViewModel.add_PropertyChanged";
            var arguments = new System.Text.StringBuilder();
            arguments.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                System_ComponentModel_INotifyPropertyChanged_PropertyChanged += value;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                throw;
            }
        }
        remove
        {
            var methodName = "Eldeza.TableView.DataVisualisation.ConcurrentTableViewViewModel.remove_PropertyChanged";
            var arguments = new System.Text.StringBuilder();
            arguments.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                System_ComponentModel_INotifyPropertyChanged_PropertyChanged -= value;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                throw;
            }
        }
    }
    /// <summary>
    /// Keeps the property name from e. The wrapper exposes the same property names through its
    /// forwarding getters, so a listener that rereads the named property gets the wrapped value
    /// through the logged getter.
    /// </summary>
    private void System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs? e)
    {
        System_ComponentModel_INotifyPropertyChanged_PropertyChanged?.Invoke(this, e);
    }

    /// <summary>
    /// Both arguments go through the Guard checks first. The logger is stored next, then the six
    /// casts run, and the relays are hooked last.
    /// </summary>
    internal CallLoggerForConcurrentTableViewViewModel(object __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        // Each direct cast throws InvalidCastException if the object lacks that interface.
        // Construction then stops at the first missing interface, and no relay gets hooked.
        __item0 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber)__value;
        __item1 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.TableView.IProductTableViewChanged, global::Eldeza.TableView.DataVisualisation.ProductTableViewChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
        __item2 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.TableView.IProductTableViewChanged, global::Eldeza.TableView.DataVisualisation.TableViewRebuildResultEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.CadStrategies.IUIThreadRaiseExecutorStrategy>)__value;
        __item3 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<object, global::Eldeza.ProductSelectionSet.SelectionSetChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.CadStrategies.IUIThreadRaiseExecutorStrategy>)__value;
        // __item4 and __item5 refer to the same object, so hooking through either one reaches that
        // object's events.
        __item4 = (global::Eldeza.TableView.DataVisualisation.IConcurrentTableViewViewModel)__value;
        __item5 = (global::System.ComponentModel.INotifyPropertyChanged)__value;
        {
            // Hooking runs only after every cast has succeeded. From then on the wrapped object
            // holds references to this wrapper through these delegates, for as long as they stay
            // attached.
            __item4.TableUpdated += Eldeza_TableView_DataVisualisation_IConcurrentTableViewViewModel_EventHandler_TableUpdated;
            __item4.MissingDataTableUpdated += Eldeza_TableView_DataVisualisation_IConcurrentTableViewViewModel_EventHandler_MissingDataTableUpdated;
            __item5.PropertyChanged += System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged;
        }
    }

    /// <summary>
    /// Explicit implementation, so callers reach it only through this interface type. All three
    /// OnRaise overloads log the same method name; only the pack type in the arguments text tells
    /// them apart.
    /// </summary>
    global::System.Threading.Tasks.Task global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.TableView.IProductTableViewChanged, global::Eldeza.TableView.DataVisualisation.ProductTableViewChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>.OnRaise(global::Eldeza.EventBroker.EventPack<global::Eldeza.TableView.DataVisualisation.ProductTableViewChangedEventArgs> pack)
    {
        var methodName = "Eldeza.TableView.DataVisualisation.ConcurrentTableViewViewModel.OnRaise";
        var arguments = new System.Text.StringBuilder();
        arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.TableView.DataVisualisation.ProductTableViewChangedEventArgs> pack = {pack} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // The returned Task is passed on without being awaited. The elapsed time therefore
            // covers only the synchronous part up to the returned task, and a failure inside that
            // task reaches whoever awaits it without a Warning entry here.
            var returnValue = __item1.OnRaise(pack);
            stopwatch.Stop();
            // The ReturnValue placeholder receives the Task object itself, not the outcome of
            // handling the pack.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (Exception __ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
            throw;
        }
    }
    /// <summary>
    /// Receives rebuild results. Forwarded the same way as the previous overload, but through
    /// __item2.
    /// </summary>
    global::System.Threading.Tasks.Task global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.TableView.IProductTableViewChanged, global::Eldeza.TableView.DataVisualisation.TableViewRebuildResultEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.CadStrategies.IUIThreadRaiseExecutorStrategy>.OnRaise(global::Eldeza.EventBroker.EventPack<global::Eldeza.TableView.DataVisualisation.TableViewRebuildResultEventArgs> pack)
    {
        // Same name string as the other OnRaise overloads; tell them apart in the logs by the pack
        // type in the Arguments text.
        var methodName = "Eldeza.TableView.DataVisualisation.ConcurrentTableViewViewModel.OnRaise";
        var arguments = new System.Text.StringBuilder();
        arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.TableView.DataVisualisation.TableViewRebuildResultEventArgs> pack = {pack} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var returnValue = __item2.OnRaise(pack);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (Exception __ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
            throw;
        }
    }
    /// <summary>
    /// Public rather than explicit, so it can be called directly on the wrapper as well as through
    /// the selection-set subscriber interface.
    /// </summary>
    public global::System.Threading.Tasks.Task OnRaise(global::Eldeza.EventBroker.EventPack<global::Eldeza.ProductSelectionSet.SelectionSetChangedEventArgs> pack)
    {
        var methodName = "Eldeza.TableView.DataVisualisation.ConcurrentTableViewViewModel.OnRaise";
        var arguments = new System.Text.StringBuilder();
        arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ProductSelectionSet.SelectionSetChangedEventArgs> pack = {pack} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // Forwarded through __item3. As with the other overloads, only exceptions thrown
            // before the task is returned reach the catch below.
            var returnValue = __item3.OnRaise(pack);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (Exception __ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
            throw;
        }
    }
    /// <summary>
    /// Getter-only; returns the same ConstantDictionary instance the wrapped object returns, and
    /// the logger formats it for the return entry.
    /// </summary>
    public global::Prisarix.Collections.WriteProtected.Constant.Dictionary.ConstantDictionary<global::System.String, global::System.Double> ColumnsWidths
    {
        get
        {
            var methodName = "Eldeza.TableView.DataVisualisation.ConcurrentTableViewViewModel.get_ColumnsWidths";
            var arguments = new System.Text.StringBuilder();
            // Getters take no arguments, so the StringBuilder stays empty and the Arguments
            // placeholder logs an empty string.
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var returnValue = __item4.ColumnsWidths;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                throw;
            }
        }
    }
    /// <summary>
    /// The only forwarded property with a setter. The two directions are logged under separate
    /// names, get_ and set_.
    /// </summary>
    public global::Eldeza.ModelsRepository.DataProvider.ViewId? TableViewId
    {
        get
        {
            var methodName = "Eldeza.TableView.DataVisualisation.ConcurrentTableViewViewModel.get_TableViewId";
            var arguments = new System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var returnValue = __item4.TableViewId;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                throw;
            }
        }
        // Logs the incoming value, which may be null because ViewId is nullable, and then assigns
        // it on the wrapped object. Any change notice comes from the wrapped object and reaches
        // wrapper subscribers through the PropertyChanged relay.
        set
        {
            var methodName = "Eldeza.TableView.DataVisualisation.ConcurrentTableViewViewModel.set_TableViewId";
            var arguments = new System.Text.StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.ViewId? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item4.TableViewId = value;
                stopwatch.Stop();
                // A setter has no return value, so the completion entry carries only the elapsed
                // time.
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                throw;
            }
        }
    }
    /// <summary>
    /// The list is read from the wrapped object on every get. Nothing is cached here, so two reads
    /// can return different lists if the wrapped object replaced it in between.
    /// </summary>
    public global::System.Collections.Generic.IReadOnlyList<global::Eldeza.TableView.DataVisualisation.ContextMenu.TableViewContextMenuItem> ContextMenuItems
    {
        get
        {
            var methodName = "Eldeza.TableView.DataVisualisation.ConcurrentTableViewViewModel.get_ContextMenuItems";
            var arguments = new System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var returnValue = __item4.ContextMenuItems;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                throw;
            }
        }
    }
    /// <summary>
    /// Forwards the same command instance. Executing it calls the wrapped object's command
    /// directly, so only the property read is logged here, not the execution.
    /// </summary>
    public global::System.Windows.Input.ICommand GenerateExcelReportCommand
    {
        get
        {
            var methodName = "Eldeza.TableView.DataVisualisation.ConcurrentTableViewViewModel.get_GenerateExcelReportCommand";
            var arguments = new System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var returnValue = __item4.GenerateExcelReportCommand;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                throw;
            }
        }
    }
    /// <summary>
    /// Same forwarding as GenerateExcelReportCommand. Each read of the property writes its own pair
    /// of Debug entries.
    /// </summary>
    public global::System.Windows.Input.ICommand GenerateWordReportCommand
    {
        get
        {
            var methodName = "Eldeza.TableView.DataVisualisation.ConcurrentTableViewViewModel.get_GenerateWordReportCommand";
            var arguments = new System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var returnValue = __item4.GenerateWordReportCommand;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                throw;
            }
        }
    }
    /// <summary>
    /// Forwarded command. Its CanExecute and Execute calls bypass this wrapper's logging.
    /// </summary>
    public global::System.Windows.Input.ICommand SelectItemsCommand
    {
        get
        {
            var methodName = "Eldeza.TableView.DataVisualisation.ConcurrentTableViewViewModel.get_SelectItemsCommand";
            var arguments = new System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var returnValue = __item4.SelectItemsCommand;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                throw;
            }
        }
    }
    /// <summary>
    /// Forwarded command, read and logged like the other command properties.
    /// </summary>
    public global::System.Windows.Input.ICommand ActivateViewCommand
    {
        get
        {
            var methodName = "Eldeza.TableView.DataVisualisation.ConcurrentTableViewViewModel.get_ActivateViewCommand";
            var arguments = new System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var returnValue = __item4.ActivateViewCommand;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                throw;
            }
        }
    }
    /// <summary>
    /// Returns the wrapped object's DataTable reference itself, so rows changed through it change
    /// the wrapped object's table, with no log entry.
    /// </summary>
    public global::System.Data.DataTable DataTable
    {
        get
        {
            var methodName = "Eldeza.TableView.DataVisualisation.ConcurrentTableViewViewModel.get_DataTable";
            var arguments = new System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var returnValue = __item4.DataTable;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                throw;
            }
        }
    }
    /// <summary>
    /// Second table, also forwarded by reference. The MissingDataTableUpdated event relayed above
    /// pairs with it.
    /// </summary>
    public global::System.Data.DataTable TableOfMissingData
    {
        get
        {
            var methodName = "Eldeza.TableView.DataVisualisation.ConcurrentTableViewViewModel.get_TableOfMissingData";
            var arguments = new System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var returnValue = __item4.TableOfMissingData;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                throw;
            }
        }
    }
    /// <summary>
    /// The string is forwarded as-is, including null if the wrapped object returns null.
    /// </summary>
    public global::System.String StatusMessage
    {
        get
        {
            var methodName = "Eldeza.TableView.DataVisualisation.ConcurrentTableViewViewModel.get_StatusMessage";
            var arguments = new System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var returnValue = __item4.StatusMessage;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                throw;
            }
        }
    }
    /// <summary>
    /// Forwarded on each get. There is no setter, so the value is read-only through the wrapper.
    /// </summary>
    public global::System.Boolean ControlElementsFiltering
    {
        get
        {
            var methodName = "Eldeza.TableView.DataVisualisation.ConcurrentTableViewViewModel.get_ControlElementsFiltering";
            var arguments = new System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var returnValue = __item4.ControlElementsFiltering;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                throw;
            }
        }
    }
    /// <summary>
    /// Returns the wrapped object's predicate or null. Calling the predicate runs the wrapped
    /// object's code directly, outside this wrapper's logging.
    /// </summary>
    public global::System.Predicate<global::System.String>? IsColumnDisplayedInDocument
    {
        get
        {
            var methodName = "Eldeza.TableView.DataVisualisation.ConcurrentTableViewViewModel.get_IsColumnDisplayedInDocument";
            var arguments = new System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var returnValue = __item4.IsColumnDisplayedInDocument;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                throw;
            }
        }
    }
}
