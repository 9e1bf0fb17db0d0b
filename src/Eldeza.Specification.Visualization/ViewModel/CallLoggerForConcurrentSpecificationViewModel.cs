/*
 * Wraps one view-model object so that every call through its specification-table interfaces is
 * logged before and after being forwarded to that object. The constructor receives the object
 * once, casts it to each interface the wrapper exposes, and hooks its three events so they can be
 * raised again from the wrapper. Each property, event accessor and OnRaise overload follows the
 * same sequence: log the member name and arguments at debug level, start a stopwatch, call the
 * wrapped object, then log the result and elapsed milliseconds, or log a warning and rethrow if
 * the call throws. Apart from the wrapped object and the logger, the only state kept is the
 * wrapper's own subscriber lists for the three events, so all data and commands still come from
 * the wrapped object.
 */
namespace Eldeza.Specification.Visualization.ViewModel;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Text;
using System.Windows.Input;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Common.Logging;

/// <summary>
/// Marked so a debugger steps over these members. The class implements the same interfaces its
/// constructor casts to, so code given the wrapper instead of the wrapped object sees the same
/// members and the same event notifications, with logging added around each call.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
public sealed class CallLoggerForConcurrentSpecificationViewModel : IConcurrentSpecificationViewModelToBeDeleted, IConcurrentSpecificationViewModel, INotifyPropertyChanged, Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.SpecificationContent>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, Eldeza.EventBroker.Strategies.IUIThreadRaiseExecutorStrategy>, Eldeza.EventBroker.IConcurrentEventSubscriber, Eldeza.EventBroker.IConcurrentEventSubscriber<object, UpdateSpecificSpecificationEventArgs, Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, Eldeza.EventBroker.Strategies.IUIThreadRaiseExecutorStrategy>
{
    /// <summary>
    /// All six item fields reference the single object passed to the constructor, each typed as a
    /// different interface. Each member forwards through the field whose interface declares it.
    /// </summary>
    private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber __item0;
    /// <summary>
    /// Used only by the OnRaise overload that takes data-cache change packs.
    /// </summary>
    private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.SpecificationContent>, global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IUIThreadRaiseExecutorStrategy> __item1;
    /// <summary>
    /// Used by the other OnRaise overload. A separate field is needed because the two OnRaise
    /// methods belong to different constructed generic interfaces.
    /// </summary>
    private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<object, global::Eldeza.Specification.UpdateSpecificSpecificationEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IUIThreadRaiseExecutorStrategy> __item2;
    /// <summary>
    /// Target of every property read and write, and source of the TableUpdated and
    /// MissingDataTableUpdated events hooked in the constructor.
    /// </summary>
    private readonly global::Eldeza.Specification.Visualization.ViewModel.IConcurrentSpecificationViewModel __item3;
    private readonly global::Eldeza.Specification.Visualization.ViewModel.IConcurrentSpecificationViewModelToBeDeleted __item4;
    /// <summary>
    /// Source of the PropertyChanged notifications that the wrapper raises again to its own
    /// subscribers.
    /// </summary>
    private readonly global::System.ComponentModel.INotifyPropertyChanged __item5;
    /// <summary>
    /// Receives every entry: debug for calls and returns, warning for exceptions.
    /// </summary>
    private readonly ILogger _logger;

    /// <summary>
    /// __value must implement all six interfaces. Any cast that fails throws InvalidCastException,
    /// and because the event hooks come after every cast, a failed construction leaves no handler
    /// attached to __value.
    /// </summary>
    internal CallLoggerForConcurrentSpecificationViewModel(object __value, ILogger logger)
    {
        // Both arguments are checked before anything is assigned, so a null argument stops
        // construction before any cast or subscription.
        global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value);
        global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        // The cast into __item0 also works as a check that __value is a plain concurrent event
        // subscriber, even though __item0 is not read again below.
        __item0 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber) __value;
        __item1 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.SpecificationContent>, global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IUIThreadRaiseExecutorStrategy>) __value;
        __item2 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<object, global::Eldeza.Specification.UpdateSpecificSpecificationEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IUIThreadRaiseExecutorStrategy>) __value;
        __item3 = (global::Eldeza.Specification.Visualization.ViewModel.IConcurrentSpecificationViewModel) __value;
        __item4 = (global::Eldeza.Specification.Visualization.ViewModel.IConcurrentSpecificationViewModelToBeDeleted) __value;
        __item5 = (global::System.ComponentModel.INotifyPropertyChanged) __value;
        // The wrapped object's events are hooked once, here. Handlers added to the wrapper later
        // go into the wrapper's private events and never change the wrapped object's own
        // subscriber list.
        __item3.TableUpdated += Eldeza_Specification_Visualization_ViewModel_IConcurrentSpecificationViewModel_EventHandler_TableUpdated;
        __item3.MissingDataTableUpdated += Eldeza_Specification_Visualization_ViewModel_IConcurrentSpecificationViewModel_EventHandler_MissingDataTableUpdated;
        // After this line the wrapped object holds a delegate to the wrapper, so its
        // property-change notifications reach whoever subscribed to the wrapper.
        __item5.PropertyChanged += System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged;
    }

    /// <summary>
    /// Forwards data-cache change packs to the wrapped subscriber. The Task is logged as soon as it
    /// is returned, so the elapsed time covers only the synchronous part of the call. Work that
    /// finishes later, or fails inside the Task, is not logged here, because the catch only sees
    /// exceptions thrown before the Task is returned.
    /// </summary>
    public global::System.Threading.Tasks.Task OnRaise(global::Eldeza.EventBroker.EventPack<global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack)
    {
        // Both OnRaise overloads log the same method name. Their entries can be told apart only by
        // the argument text, which names the event-args type.
        var __methodName = "Eldeza.Specification.Visualization.ViewModel.ConcurrentSpecificationViewModel.OnRaise";
        var __sb = new global::System.Text.StringBuilder();
        // The pack is rendered through string interpolation, so the log shows its ToString output.
        // A null pack shows nothing after the equals sign.
        __sb.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack = {pack} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
        // The stopwatch starts after the entry is logged, so the time spent logging is not counted
        // in the measured call.
        var __sw = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // The pack object itself is passed on, and only its text form was used for the log.
            var __result = __item1.OnRaise(pack);
            __sw.Stop();
            // ElapsedMilliseconds counts whole milliseconds, so a call taking 0.7 ms is logged as
            // 0 and one taking 12.9 ms as 12.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __sw.ElapsedMilliseconds);
            return __result;
        }
        catch (global::System.Exception __ex)
        {
            // On this path the stopwatch is neither stopped nor reported; only the exception is
            // logged before it propagates.
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
            // A bare throw keeps the original stack trace, so callers see the exception as if the
            // wrapped object had thrown it directly.
            throw;
        }
    }

    /// <summary>
    /// Same sequence as the other overload, but for specification update packs, forwarded through
    /// __item2. Its log text differs only in the event-args type named in the arguments.
    /// </summary>
    public global::System.Threading.Tasks.Task OnRaise(global::Eldeza.EventBroker.EventPack<global::Eldeza.Specification.UpdateSpecificSpecificationEventArgs> pack)
    {
        var __methodName = "Eldeza.Specification.Visualization.ViewModel.ConcurrentSpecificationViewModel.OnRaise";
        var __sb = new global::System.Text.StringBuilder();
        __sb.Append($"Eldeza.EventBroker.EventPack<Eldeza.Specification.UpdateSpecificSpecificationEventArgs> pack = {pack} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
        var __sw = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // As in the other overload, a returned Task that later faults does not reach the catch
            // below.
            var __result = __item2.OnRaise(pack);
            __sw.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __sw.ElapsedMilliseconds);
            return __result;
        }
        catch (global::System.Exception __ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
            throw;
        }
    }

    /// <summary>
    /// Holds the handlers subscribed through the wrapper. The explicit TableUpdated accessors below
    /// add to and remove from this field, not from the wrapped object's event.
    /// </summary>
    private event global::System.EventHandler<TableUpdatedEventArgs> Eldeza_Specification_Visualization_ViewModel_IConcurrentSpecificationViewModel_TableUpdated;

    /// <summary>
    /// Explicit implementation, so the event can be reached only through an
    /// IConcurrentSpecificationViewModel reference, not through the class type.
    /// </summary>
    event global::System.EventHandler<TableUpdatedEventArgs> IConcurrentSpecificationViewModel.TableUpdated
    {
        add
        {
            var __methodName = "Eldeza.Specification.Visualization.ViewModel.ConcurrentSpecificationViewModel.add_TableUpdated";
            var __sb = new global::System.Text.StringBuilder();
            // The handler delegate is rendered into the log text. Adding the same handler twice
            // puts it in the invocation list twice and logs two separate calls.
            __sb.Append($"System.EventHandler<Eldeza.Specification.Visualization.ViewModel.TableUpdatedEventArgs>? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
            var __sw = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Combining with a null value leaves the list unchanged, so a null handler is
                // logged but has no effect.
                Eldeza_Specification_Visualization_ViewModel_IConcurrentSpecificationViewModel_TableUpdated += value;
                __sw.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __sw.ElapsedMilliseconds);
            }
            catch (global::System.Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }
        remove
        {
            // The remove accessor mirrors add, with its own method name so that subscriptions and
            // unsubscriptions can be matched up in the log.
            var __methodName = "Eldeza.Specification.Visualization.ViewModel.ConcurrentSpecificationViewModel.remove_TableUpdated";
            var __sb = new global::System.Text.StringBuilder();
            __sb.Append($"System.EventHandler<Eldeza.Specification.Visualization.ViewModel.TableUpdatedEventArgs>? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
            var __sw = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Removing a handler that was never added leaves the list unchanged and does not
                // throw. If a handler was added twice, one removal drops only its last occurrence.
                Eldeza_Specification_Visualization_ViewModel_IConcurrentSpecificationViewModel_TableUpdated -= value;
                __sw.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __sw.ElapsedMilliseconds);
            }
            catch (global::System.Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }
    }

    /// <summary>
    /// Called when the wrapped object raises TableUpdated. The sender is replaced with the wrapper
    /// so subscribers see the object they subscribed to, and the event args are passed on
    /// unchanged. With no subscribers, the null-conditional call does nothing.
    /// </summary>
    private void Eldeza_Specification_Visualization_ViewModel_IConcurrentSpecificationViewModel_EventHandler_TableUpdated(object sender, TableUpdatedEventArgs e)
    {
        Eldeza_Specification_Visualization_ViewModel_IConcurrentSpecificationViewModel_TableUpdated?.Invoke(this, e);
    }

    /// <summary>
    /// Kept separate from the TableUpdated list so each event reaches only its own handlers, even
    /// though both carry TableUpdatedEventArgs.
    /// </summary>
    private event global::System.EventHandler<TableUpdatedEventArgs> Eldeza_Specification_Visualization_ViewModel_IConcurrentSpecificationViewModel_MissingDataTableUpdated;

    /// <summary>
    /// Explicit implementation with the same logging sequence as TableUpdated; only the method
    /// names in the log differ.
    /// </summary>
    event global::System.EventHandler<TableUpdatedEventArgs> IConcurrentSpecificationViewModel.MissingDataTableUpdated
    {
        add
        {
            var __methodName = "Eldeza.Specification.Visualization.ViewModel.ConcurrentSpecificationViewModel.add_MissingDataTableUpdated";
            var __sb = new global::System.Text.StringBuilder();
            __sb.Append($"System.EventHandler<Eldeza.Specification.Visualization.ViewModel.TableUpdatedEventArgs>? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
            var __sw = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // A null value leaves the subscriber list unchanged, just as in the TableUpdated
                // accessor.
                Eldeza_Specification_Visualization_ViewModel_IConcurrentSpecificationViewModel_MissingDataTableUpdated += value;
                __sw.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __sw.ElapsedMilliseconds);
            }
            catch (global::System.Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }
        remove
        {
            var __methodName = "Eldeza.Specification.Visualization.ViewModel.ConcurrentSpecificationViewModel.remove_MissingDataTableUpdated";
            var __sb = new global::System.Text.StringBuilder();
            __sb.Append($"System.EventHandler<Eldeza.Specification.Visualization.ViewModel.TableUpdatedEventArgs>? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
            var __sw = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Removal follows normal delegate rules: an unknown handler is ignored, and a
                // duplicate loses only its last occurrence.
                Eldeza_Specification_Visualization_ViewModel_IConcurrentSpecificationViewModel_MissingDataTableUpdated -= value;
                __sw.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __sw.ElapsedMilliseconds);
            }
            catch (global::System.Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }
    }

    /// <summary>
    /// Relays MissingDataTableUpdated from the wrapped object. Like the TableUpdated relay, it does
    /// no logging, so the log records subscriptions and unsubscriptions but not the raises
    /// themselves.
    /// </summary>
    private void Eldeza_Specification_Visualization_ViewModel_IConcurrentSpecificationViewModel_EventHandler_MissingDataTableUpdated(object sender, TableUpdatedEventArgs e)
    {
        Eldeza_Specification_Visualization_ViewModel_IConcurrentSpecificationViewModel_MissingDataTableUpdated?.Invoke(this, e);
    }

    /// <summary>
    /// Subscribers to PropertyChanged on the wrapper, the interface data binding commonly listens
    /// to for property changes.
    /// </summary>
    private event System.ComponentModel.PropertyChangedEventHandler System_ComponentModel_INotifyPropertyChanged_PropertyChanged;

    /// <summary>
    /// Explicit implementation, so a caller must view the wrapper as INotifyPropertyChanged to
    /// subscribe.
    /// </summary>
    event global::System.ComponentModel.PropertyChangedEventHandler global::System.ComponentModel.INotifyPropertyChanged.PropertyChanged
    {
        add
        {
            var __methodName = "Eldeza.Specification.Visualization.ViewModel.ConcurrentSpecificationViewModel.add_PropertyChanged";
            var __sb = new global::System.Text.StringBuilder();
            // The handler is rendered into the log text the same way as the table-event handlers.
            __sb.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
            var __sw = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                System_ComponentModel_INotifyPropertyChanged_PropertyChanged += value;
                __sw.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __sw.ElapsedMilliseconds);
            }
            catch (global::System.Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }
        remove
        {
            // Unsubscribing is logged under its own method name, so subscriptions can be counted
            // against removals in the log.
            var __methodName = "Eldeza.Specification.Visualization.ViewModel.ConcurrentSpecificationViewModel.remove_PropertyChanged";
            var __sb = new global::System.Text.StringBuilder();
            __sb.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
            var __sw = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                System_ComponentModel_INotifyPropertyChanged_PropertyChanged -= value;
                __sw.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __sw.ElapsedMilliseconds);
            }
            catch (global::System.Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }
    }

    /// <summary>
    /// The sender becomes the wrapper, while the PropertyName in e still names the wrapped object's
    /// property. For the properties forwarded below, the wrapper exposes that property under the
    /// same name, so a listener that rereads it through the wrapper gets the wrapped object's
    /// current value.
    /// </summary>
    private void System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
    {
        System_ComponentModel_INotifyPropertyChanged_PropertyChanged?.Invoke(this, e);
    }

    /// <summary>
    /// Read-only pass-through. The wrapper stores no widths, so each read returns whatever
    /// dictionary the wrapped object holds at that moment.
    /// </summary>
    public global::Prisarix.Collections.WriteProtected.Constant.Dictionary.ConstantDictionary<string, double> ColumnsWidths
    {
        get
        {
            var __methodName = "Eldeza.Specification.Visualization.ViewModel.ConcurrentSpecificationViewModel.get_ColumnsWidths";
            // For getters the builder stays empty, so the Arguments slot in the entry is blank and
            // every member still logs with the same template.
            var __sb = new global::System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
            var __sw = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Each read reaches the wrapped object, so repeated reads are logged once each and
                // are never cached by the wrapper.
                var __result = __item3.ColumnsWidths;
                __sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __sw.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }
    }

    /// <summary>
    /// This is the only forwarded property with a setter. A null ViewId is passed through both into
    /// the log and to the wrapped object.
    /// </summary>
    public global::Eldeza.ModelsRepository.DataProvider.ViewId? SpecificationViewId
    {
        get
        {
            var __methodName = "Eldeza.Specification.Visualization.ViewModel.ConcurrentSpecificationViewModel.get_SpecificationViewId";
            var __sb = new global::System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
            var __sw = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The getter returns the wrapped object's value, including null when no view id is
                // set there.
                var __result = __item3.SpecificationViewId;
                __sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __sw.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }
        set
        {
            var __methodName = "Eldeza.Specification.Visualization.ViewModel.ConcurrentSpecificationViewModel.set_SpecificationViewId";
            var __sb = new global::System.Text.StringBuilder();
            // The new value is rendered through interpolation, so a null ViewId leaves the text
            // after the equals sign empty.
            __sb.Append($"Eldeza.ModelsRepository.DataProvider.ViewId? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
            var __sw = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The setter logs only the elapsed time, not the stored value. Any PropertyChanged
                // the wrapped object raises in response reaches the wrapper's subscribers through
                // the relay hooked in the constructor.
                __item3.SpecificationViewId = value;
                __sw.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __sw.ElapsedMilliseconds);
            }
            catch (global::System.Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }
    }

    /// <summary>
    /// The list is returned as the wrapped object supplies it. The logged ReturnValue is the
    /// logger's rendering of that list object.
    /// </summary>
    public global::System.Collections.Generic.IReadOnlyList<global::Eldeza.Specification.Visualization.ViewModel.TableViewContextMenuItem> ContextMenuItems
    {
        get
        {
            var __methodName = "Eldeza.Specification.Visualization.ViewModel.ConcurrentSpecificationViewModel.get_ContextMenuItems";
            var __sb = new global::System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
            var __sw = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result = __item3.ContextMenuItems;
                __sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __sw.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }
    }

    /// <summary>
    /// Every command getter forwards on each read, so a binding that reads the command several
    /// times produces one debug entry per read. The ICommand returned is the wrapped object's own
    /// instance, so executing it is not logged by this wrapper.
    /// </summary>
    public global::System.Windows.Input.ICommand MoveUpCommand
    {
        get
        {
            var __methodName = "Eldeza.Specification.Visualization.ViewModel.ConcurrentSpecificationViewModel.get_MoveUpCommand";
            var __sb = new global::System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
            var __sw = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result = __item3.MoveUpCommand;
                __sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __sw.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }
    }

    /// <summary>
    /// Same pass-through as MoveUpCommand. Only reading the property is logged; running the command
    /// is not.
    /// </summary>
    public global::System.Windows.Input.ICommand MoveDownCommand
    {
        get
        {
            var __methodName = "Eldeza.Specification.Visualization.ViewModel.ConcurrentSpecificationViewModel.get_MoveDownCommand";
            var __sb = new global::System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
            var __sw = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result = __item3.MoveDownCommand;
                __sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __sw.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }
    }

    /// <summary>
    /// Returns the wrapped object's command unchanged. This wrapper does not define how many rows
    /// it moves.
    /// </summary>
    public global::System.Windows.Input.ICommand MoveUpOn10LinesCommand
    {
        get
        {
            var __methodName = "Eldeza.Specification.Visualization.ViewModel.ConcurrentSpecificationViewModel.get_MoveUpOn10LinesCommand";
            var __sb = new global::System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
            var __sw = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result = __item3.MoveUpOn10LinesCommand;
                __sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __sw.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }
    }

    /// <summary>
    /// Pass-through counterpart of MoveUpOn10LinesCommand, logged under its own getter name.
    /// </summary>
    public global::System.Windows.Input.ICommand MoveDownOn10LinesCommand
    {
        get
        {
            var __methodName = "Eldeza.Specification.Visualization.ViewModel.ConcurrentSpecificationViewModel.get_MoveDownOn10LinesCommand";
            var __sb = new global::System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
            var __sw = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result = __item3.MoveDownOn10LinesCommand;
                __sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __sw.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }
    }

    /// <summary>
    /// Forwarded on every read, so the same instance comes back only if the wrapped object keeps
    /// returning the same one.
    /// </summary>
    public global::System.Windows.Input.ICommand MoveToTheTopCommand
    {
        get
        {
            var __methodName = "Eldeza.Specification.Visualization.ViewModel.ConcurrentSpecificationViewModel.get_MoveToTheTopCommand";
            var __sb = new global::System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
            var __sw = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result = __item3.MoveToTheTopCommand;
                __sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __sw.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }
    }

    /// <summary>
    /// Pass-through; any CanExecute changes come from the wrapped object's command, not from the
    /// wrapper.
    /// </summary>
    public global::System.Windows.Input.ICommand MoveToTheBottomCommand
    {
        get
        {
            var __methodName = "Eldeza.Specification.Visualization.ViewModel.ConcurrentSpecificationViewModel.get_MoveToTheBottomCommand";
            var __sb = new global::System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
            var __sw = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result = __item3.MoveToTheBottomCommand;
                __sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __sw.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }
    }

    /// <summary>
    /// The report command runs entirely in the wrapped object; this getter only records that the
    /// command was fetched and how long the fetch took.
    /// </summary>
    public global::System.Windows.Input.ICommand GenerateExcelReportCommand
    {
        get
        {
            var __methodName = "Eldeza.Specification.Visualization.ViewModel.ConcurrentSpecificationViewModel.get_GenerateExcelReportCommand";
            var __sb = new global::System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
            var __sw = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result = __item3.GenerateExcelReportCommand;
                __sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __sw.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }
    }

    /// <summary>
    /// Same fetch-only logging as the Excel report command.
    /// </summary>
    public global::System.Windows.Input.ICommand GenerateWordReportCommand
    {
        get
        {
            var __methodName = "Eldeza.Specification.Visualization.ViewModel.ConcurrentSpecificationViewModel.get_GenerateWordReportCommand";
            var __sb = new global::System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
            var __sw = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result = __item3.GenerateWordReportCommand;
                __sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __sw.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }
    }

    /// <summary>
    /// Pass-through. Any selection parameter given when the command runs goes straight to the
    /// wrapped object's command and is not logged.
    /// </summary>
    public global::System.Windows.Input.ICommand SelectItemsCommand
    {
        get
        {
            var __methodName = "Eldeza.Specification.Visualization.ViewModel.ConcurrentSpecificationViewModel.get_SelectItemsCommand";
            var __sb = new global::System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
            var __sw = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result = __item3.SelectItemsCommand;
                __sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __sw.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }
    }

    /// <summary>
    /// Logged read of the wrapped object's command. A throwing getter is logged as a warning and
    /// rethrown like any other member.
    /// </summary>
    public global::System.Windows.Input.ICommand ActivateViewCommand
    {
        get
        {
            var __methodName = "Eldeza.Specification.Visualization.ViewModel.ConcurrentSpecificationViewModel.get_ActivateViewCommand";
            var __sb = new global::System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
            var __sw = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result = __item3.ActivateViewCommand;
                __sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __sw.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }
    }

    /// <summary>
    /// Pass-through of the wrapped object's command, logged under its own getter name.
    /// </summary>
    public global::System.Windows.Input.ICommand ResetOrderCommand
    {
        get
        {
            var __methodName = "Eldeza.Specification.Visualization.ViewModel.ConcurrentSpecificationViewModel.get_ResetOrderCommand";
            var __sb = new global::System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
            var __sw = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result = __item3.ResetOrderCommand;
                __sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __sw.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }
    }

    /// <summary>
    /// The DataTable is a reference type, so rows changed through the returned table change the
    /// wrapped object's table, and those edits pass through no logging here.
    /// </summary>
    public global::System.Data.DataTable DataTable
    {
        get
        {
            var __methodName = "Eldeza.Specification.Visualization.ViewModel.ConcurrentSpecificationViewModel.get_DataTable";
            var __sb = new global::System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
            var __sw = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The logged ReturnValue is the logger's rendering of the table object, not its
                // rows.
                var __result = __item3.DataTable;
                __sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __sw.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }
    }

    /// <summary>
    /// Same by-reference pass-through as DataTable, but for the table raised with
    /// MissingDataTableUpdated.
    /// </summary>
    public global::System.Data.DataTable TableOfMissingData
    {
        get
        {
            var __methodName = "Eldeza.Specification.Visualization.ViewModel.ConcurrentSpecificationViewModel.get_TableOfMissingData";
            var __sb = new global::System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
            var __sw = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result = __item3.TableOfMissingData;
                __sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __sw.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }
    }

    /// <summary>
    /// A null message from the wrapped object is returned and logged as null; the wrapper adds no
    /// default.
    /// </summary>
    public string StatusMessage
    {
        get
        {
            var __methodName = "Eldeza.Specification.Visualization.ViewModel.ConcurrentSpecificationViewModel.get_StatusMessage";
            var __sb = new global::System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
            var __sw = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result = __item3.StatusMessage;
                __sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __sw.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }
    }

    /// <summary>
    /// A plain bool read, logged with its value on every access.
    /// </summary>
    public bool ControlElementsFiltering
    {
        get
        {
            var __methodName = "Eldeza.Specification.Visualization.ViewModel.ConcurrentSpecificationViewModel.get_ControlElementsFiltering";
            var __sb = new global::System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
            var __sw = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result = __item3.ControlElementsFiltering;
                __sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __sw.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }
    }

    /// <summary>
    /// The delegate is returned as is, so calls made through the predicate later reach the wrapped
    /// object's logic directly and are not logged. The log shows only the delegate's rendered form.
    /// </summary>
    public Predicate<string> IsColumnDisplayedInDocument
    {
        get
        {
            var __methodName = "Eldeza.Specification.Visualization.ViewModel.ConcurrentSpecificationViewModel.get_IsColumnDisplayedInDocument";
            var __sb = new global::System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
            var __sw = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result = __item3.IsColumnDisplayedInDocument;
                __sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __sw.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }
    }
}
