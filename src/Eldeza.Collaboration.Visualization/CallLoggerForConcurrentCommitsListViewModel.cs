/*
 * Wraps a single view-model object and logs every member call made through the proxy at debug
 * level. On entry it records the member name and its arguments; on exit it records the result and
 * the elapsed whole milliseconds; on failure it writes a warning with the exception and then
 * rethrows it. The constructor casts the one target to five interface-typed fields and attaches a
 * handler to the target's PropertyChanged, and each property and each OnRaise then forwards to the
 * field typed for its interface. Change notifications take their own path: handlers added through
 * the proxy are kept on its private event and are fired, with the proxy as sender, whenever the
 * target raises its event. The debugger steps over all of this code.
 */
using Eldeza.Collaboration.VCS;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache;
using System.ComponentModel;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;
using System.Windows.Input;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Eldeza.Collaboration.Visualization
{
    /// <summary>
    /// Перехватчик, выполняющий для обработчика событий логирование на уровне "Отладка".
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentCommitsListViewModel : IConcurrentCommitsListViewModel, INotifyPropertyChanged, IConcurrentEventSubscriber<IDataCacheEntry<IVCSData>, TopLevelDataCacheChangedEventArgs, ILoopPublishStrategy, IAnyThreadExecutorStrategy>, IConcurrentEventSubscriber<IDataCacheEntry<IVCSLocalChangesData>, TopLevelDataCacheChangedEventArgs, IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy>
    {
        /// <summary>
        /// The target seen as the view-model interface; every property getter and setter in this
        /// class reads or writes through this field, and nothing is cached on the proxy.
        /// </summary>
        private readonly IConcurrentCommitsListViewModel __item0;
        private readonly IConcurrentEventSubscriber __item1;
        /// <summary>
        /// The same target seen as the subscriber for VCS data cache entries; only the first
        /// explicit OnRaise forwards to it.
        /// </summary>
        private readonly IConcurrentEventSubscriber<IDataCacheEntry<IVCSData>, TopLevelDataCacheChangedEventArgs, ILoopPublishStrategy, IAnyThreadExecutorStrategy> __item2;
        /// <summary>
        /// The same target seen as the subscriber for local-changes cache entries; only the second
        /// explicit OnRaise forwards to it.
        /// </summary>
        private readonly IConcurrentEventSubscriber<IDataCacheEntry<IVCSLocalChangesData>, TopLevelDataCacheChangedEventArgs, IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy> __item3;
        /// <summary>
        /// The same target seen as a change notifier, used only in the constructor to attach the
        /// forwarding handler.
        /// </summary>
        private readonly INotifyPropertyChanged __item4;
        /// <summary>
        /// Receives every entry, exit and failure record; it is assigned once in the constructor
        /// after its null check.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// This event is implemented explicitly, so handlers can be attached only through an
        /// INotifyPropertyChanged reference. They are stored on the proxy's private event and are
        /// not passed on to the target, whose own list holds just the proxy's forwarding handler.
        /// </summary>
        event PropertyChangedEventHandler? global::System.ComponentModel.INotifyPropertyChanged.PropertyChanged
        {
            add
            {
                // The logged name is that of the wrapped view model, not of this proxy, so every
                // entry in this class reads as a call on the view model itself.
                var methodName = "Eldeza.Collaboration.Visualization.ConcurrentCommitsListViewModel.add_PropertyChanged";
                var args = new StringBuilder();
                // The handler is formatted through interpolation, so its ToString text, or no text
                // when it is null, follows the parameter name.
                args.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}",
                    methodName,
                    args.ToString()
                );

                // Timing starts after the entry record is written, so the cost of logging is not
                // counted in the elapsed time.
                var sw = Stopwatch.StartNew();
                try
                {
                    // Adding the same handler twice stores it twice, and it then runs twice for
                    // each notification; a null value leaves the list as it was.
                    System_ComponentModel_INotifyPropertyChanged_PropertyChanged += value;
                    sw.Stop();
                    // ElapsedMilliseconds is truncated to whole milliseconds, so a call that takes
                    // 0.4 ms is logged as 0.
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms",
                        methodName,
                        sw.ElapsedMilliseconds
                    );
                }
                catch (Exception ex)
                {
                    // On failure the stopwatch is left running and no elapsed time is recorded;
                    // the warning carries the method name and the exception object.
                    _logger.Warning("{MethodName} throws {@Exception}",
                        methodName,
                        ex
                    );
                    // A bare throw rethrows the same exception with its original stack trace, so
                    // callers see the failure exactly as they would without the proxy.
                    throw;
                }
            }
            remove
            {
                var methodName = "Eldeza.Collaboration.Visualization.ConcurrentCommitsListViewModel.remove_PropertyChanged";
                var args = new StringBuilder();
                args.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}",
                    methodName,
                    args.ToString()
                );

                var sw = Stopwatch.StartNew();
                try
                {
                    // Removing a handler that was never added changes nothing and does not throw;
                    // if it was added twice, only the last added copy is removed.
                    System_ComponentModel_INotifyPropertyChanged_PropertyChanged -= value;
                    sw.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms",
                        methodName,
                        sw.ElapsedMilliseconds
                    );
                }
                catch (Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}",
                        methodName,
                        ex
                    );
                    throw;
                }
            }
        }

        /// <summary>
        /// Holds the handlers subscribed through the proxy; it is null before the first add and
        /// becomes null again once the last handler is removed.
        /// </summary>
        private event PropertyChangedEventHandler? System_ComponentModel_INotifyPropertyChanged_PropertyChanged;
        /// <summary>
        /// Attached to the target in the constructor, this runs whenever the target raises
        /// PropertyChanged, including for changes caused by setters invoked through this proxy.
        /// These notifications are not logged.
        /// </summary>
        private void System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            // The target's sender is replaced by the proxy, so subscribers get back the object
            // they subscribed to, while the event args pass through unchanged. With no subscribers
            // the null-conditional call does nothing.
            System_ComponentModel_INotifyPropertyChanged_PropertyChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Инициализирует новый экземпляр класса <c>CallLoggerForConcurrentCommitsListViewModel</c>.
        /// </summary>
        internal CallLoggerForConcurrentCommitsListViewModel(object __value, ILogger logger)
        {
            // Both arguments are checked before any field is assigned.
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;

            // These are direct casts, so a target that lacks any one of these interfaces makes
            // construction fail with InvalidCastException. When all of them succeed, the five
            // fields refer to the same object.
            __item0 = (IConcurrentCommitsListViewModel)__value;
            __item1 = (IConcurrentEventSubscriber)__value;
            __item2 = (IConcurrentEventSubscriber<IDataCacheEntry<IVCSData>, TopLevelDataCacheChangedEventArgs, ILoopPublishStrategy, IAnyThreadExecutorStrategy>)__value;
            __item3 = (IConcurrentEventSubscriber<IDataCacheEntry<IVCSLocalChangesData>, TopLevelDataCacheChangedEventArgs, IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy>)__value;
            __item4 = (INotifyPropertyChanged)__value;
            // From here on the target's handler list holds a reference to the proxy, which keeps
            // the proxy reachable for as long as the target is and this subscription stays
            // attached.
            __item4.PropertyChanged += new PropertyChangedEventHandler(this.System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged);
        }

        /// <summary>
        /// This explicit implementation is reached only through this exact generic interface type;
        /// it differs from the second OnRaise only in forwarding to the VCS data subscriber.
        /// </summary>
        Task IConcurrentEventSubscriber<IDataCacheEntry<IVCSData>, TopLevelDataCacheChangedEventArgs, ILoopPublishStrategy, IAnyThreadExecutorStrategy>.OnRaise(EventPack<TopLevelDataCacheChangedEventArgs> pack)
        {
            // Both OnRaise implementations log under this same name, so entries from the two
            // subscriptions can be told apart only by the pack text.
            var methodName = "Eldeza.Collaboration.Visualization.ConcurrentCommitsListViewModel.OnRaise";
            var args = new StringBuilder();
            args.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack = {pack} ");

            _logger.Debug("{MethodName} is called {Arguments}",
                methodName,
                args.ToString()
            );

            // Timing covers only the synchronous part of the call: it stops as soon as the task is
            // handed back, not when that task completes.
            var sw = Stopwatch.StartNew();
            try
            {
                var ret = __item2.OnRaise(pack);
                sw.Stop();
                // The logged return value is the Task object itself, showing its state at the
                // moment of return rather than any eventual outcome.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    methodName,
                    ret,
                    sw.ElapsedMilliseconds
                );
                return ret;
            }
            catch (Exception ex)
            {
                // Only exceptions thrown before the task is returned arrive here. A fault carried
                // inside the returned task passes through unlogged and surfaces wherever that task
                // is awaited.
                _logger.Warning("{MethodName} throws {@Exception}",
                    methodName,
                    ex
                );
                throw;
            }
        }

        /// <summary>
        /// Same wrapper for the local-changes subscription; only the field it forwards to differs.
        /// </summary>
        Task IConcurrentEventSubscriber<IDataCacheEntry<IVCSLocalChangesData>, TopLevelDataCacheChangedEventArgs, IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy>.OnRaise(EventPack<TopLevelDataCacheChangedEventArgs> pack)
        {
            var methodName = "Eldeza.Collaboration.Visualization.ConcurrentCommitsListViewModel.OnRaise";
            var args = new StringBuilder();
            args.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack = {pack} ");

            _logger.Debug("{MethodName} is called {Arguments}",
                methodName,
                args.ToString()
            );

            var sw = Stopwatch.StartNew();
            try
            {
                // The __item3 field is the one typed for this subscription, so the call binds to
                // the target's local-changes OnRaise rather than the VCS data one.
                var ret = __item3.OnRaise(pack);
                sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    methodName,
                    ret,
                    sw.ElapsedMilliseconds
                );
                // The task is returned as received, so the caller awaits the target's own task and
                // the proxy adds no continuation.
                return ret;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}",
                    methodName,
                    ex
                );
                throw;
            }
        }

        /// <summary>
        /// The proxy passes on whatever reference the target returns, without copying it, and that
        /// reference may be null; the proxy exposes no setter for this property.
        /// </summary>
        public IReadOnlyCollection<CommitRepresentation>? Commits
        {
            get
            {
                var methodName = "Eldeza.Collaboration.Visualization.ConcurrentCommitsListViewModel.get_Commits";
                // Getters take no parameters, so nothing is appended and the entry record carries
                // no argument text.
                var args = new StringBuilder();

                _logger.Debug("{MethodName} is called {Arguments}",
                    methodName,
                    args.ToString()
                );

                var sw = Stopwatch.StartNew();
                try
                {
                    // Each read goes to the target, so code that reads this property twice
                    // produces two entry records and two exit records.
                    var ret = __item0.Commits;
                    sw.Stop();
                    // The collection object itself goes to the logger as the return value; how it
                    // is rendered there is up to the logger.
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                        methodName,
                        ret,
                        sw.ElapsedMilliseconds
                    );
                    return ret;
                }
                catch (Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}",
                        methodName,
                        ex
                    );
                    throw;
                }
            }
        }

        /// <summary>
        /// Both accessors forward to the target, so the selection is stored only there and never on
        /// the proxy.
        /// </summary>
        public CommitRepresentation? SelectedCommit
        {
            get
            {
                var methodName = "Eldeza.Collaboration.Visualization.ConcurrentCommitsListViewModel.get_SelectedCommit";
                var args = new StringBuilder();

                _logger.Debug("{MethodName} is called {Arguments}",
                    methodName,
                    args.ToString()
                );

                var sw = Stopwatch.StartNew();
                try
                {
                    // A null selection is returned and logged as null without any special
                    // handling.
                    var ret = __item0.SelectedCommit;
                    sw.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                        methodName,
                        ret,
                        sw.ElapsedMilliseconds
                    );
                    return ret;
                }
                catch (Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}",
                        methodName,
                        ex
                    );
                    throw;
                }
            }
            // If the target raises PropertyChanged while handling the assignment, proxy
            // subscribers are notified through the forwarding handler before this setter writes
            // its exit record.
            set
            {
                var methodName = "Eldeza.Collaboration.Visualization.ConcurrentCommitsListViewModel.set_SelectedCommit";
                var args = new StringBuilder();
                // A null selection leaves no text after the parameter name, because interpolation
                // renders null as nothing.
                args.Append($"Eldeza.Collaboration.Visualization.CommitRepresentation? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}",
                    methodName,
                    args.ToString()
                );

                var sw = Stopwatch.StartNew();
                try
                {
                    __item0.SelectedCommit = value;
                    sw.Stop();
                    // Setters return nothing, so their exit record holds the elapsed time but no
                    // return value.
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms",
                        methodName,
                        sw.ElapsedMilliseconds
                    );
                }
                catch (Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}",
                        methodName,
                        ex
                    );
                    throw;
                }
            }
        }

        /// <summary>
        /// Read-only through the proxy; each read is forwarded and logged, and nothing is kept
        /// between reads.
        /// </summary>
        public bool SyncingPaneIsVisible
        {
            get
            {
                var methodName = "Eldeza.Collaboration.Visualization.ConcurrentCommitsListViewModel.get_SyncingPaneIsVisible";
                var args = new StringBuilder();

                _logger.Debug("{MethodName} is called {Arguments}",
                    methodName,
                    args.ToString()
                );

                var sw = Stopwatch.StartNew();
                try
                {
                    var ret = __item0.SyncingPaneIsVisible;
                    sw.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                        methodName,
                        ret,
                        sw.ElapsedMilliseconds
                    );
                    return ret;
                }
                catch (Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}",
                        methodName,
                        ex
                    );
                    throw;
                }
            }
        }

        /// <summary>
        /// Read-only like SyncingPaneIsVisible; the value comes straight from the target at each
        /// read.
        /// </summary>
        public bool ServerCommandsPaneIsVisible
        {
            get
            {
                var methodName = "Eldeza.Collaboration.Visualization.ConcurrentCommitsListViewModel.get_ServerCommandsPaneIsVisible";
                var args = new StringBuilder();

                _logger.Debug("{MethodName} is called {Arguments}",
                    methodName,
                    args.ToString()
                );

                var sw = Stopwatch.StartNew();
                try
                {
                    var ret = __item0.ServerCommandsPaneIsVisible;
                    sw.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                        methodName,
                        ret,
                        sw.ElapsedMilliseconds
                    );
                    return ret;
                }
                catch (Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}",
                        methodName,
                        ex
                    );
                    throw;
                }
            }
        }

        /// <summary>
        /// This property has both accessors. The setter forwards to the target, and any resulting
        /// change notification reaches proxy subscribers only through the forwarding handler.
        /// </summary>
        public bool ErrorPanelIsVisible
        {
            get
            {
                var methodName = "Eldeza.Collaboration.Visualization.ConcurrentCommitsListViewModel.get_ErrorPanelIsVisible";
                var args = new StringBuilder();

                _logger.Debug("{MethodName} is called {Arguments}",
                    methodName,
                    args.ToString()
                );

                var sw = Stopwatch.StartNew();
                try
                {
                    var ret = __item0.ErrorPanelIsVisible;
                    sw.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                        methodName,
                        ret,
                        sw.ElapsedMilliseconds
                    );
                    return ret;
                }
                catch (Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}",
                        methodName,
                        ex
                    );
                    throw;
                }
            }
            set
            {
                var methodName = "Eldeza.Collaboration.Visualization.ConcurrentCommitsListViewModel.set_ErrorPanelIsVisible";
                var args = new StringBuilder();
                // A bool is formatted by its ToString, so the argument text reads value = True or
                // value = False.
                args.Append($"bool value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}",
                    methodName,
                    args.ToString()
                );

                var sw = Stopwatch.StartNew();
                try
                {
                    // Assigning the same value again is still forwarded and logged; whether that
                    // raises a notification is up to the target.
                    __item0.ErrorPanelIsVisible = value;
                    sw.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms",
                        methodName,
                        sw.ElapsedMilliseconds
                    );
                }
                catch (Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}",
                        methodName,
                        ex
                    );
                    throw;
                }
            }
        }

        /// <summary>
        /// Read-only; the proxy passes the target's answer through without combining it with any
        /// other property.
        /// </summary>
        public bool CanCheckout
        {
            get
            {
                var methodName = "Eldeza.Collaboration.Visualization.ConcurrentCommitsListViewModel.get_CanCheckout";
                var args = new StringBuilder();

                _logger.Debug("{MethodName} is called {Arguments}",
                    methodName,
                    args.ToString()
                );

                var sw = Stopwatch.StartNew();
                try
                {
                    var ret = __item0.CanCheckout;
                    sw.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                        methodName,
                        ret,
                        sw.ElapsedMilliseconds
                    );
                    return ret;
                }
                catch (Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}",
                        methodName,
                        ex
                    );
                    throw;
                }
            }
        }

        /// <summary>
        /// Read-only; like the other flags, it is evaluated by the target at each read rather than
        /// cached.
        /// </summary>
        public bool CanPushSelectedCommit
        {
            get
            {
                var methodName = "Eldeza.Collaboration.Visualization.ConcurrentCommitsListViewModel.get_CanPushSelectedCommit";
                var args = new StringBuilder();

                _logger.Debug("{MethodName} is called {Arguments}",
                    methodName,
                    args.ToString()
                );

                var sw = Stopwatch.StartNew();
                try
                {
                    var ret = __item0.CanPushSelectedCommit;
                    sw.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                        methodName,
                        ret,
                        sw.ElapsedMilliseconds
                    );
                    return ret;
                }
                catch (Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}",
                        methodName,
                        ex
                    );
                    throw;
                }
            }
        }

        /// <summary>
        /// May be null; the proxy forwards and logs it unchanged.
        /// </summary>
        public string? ErrorMessage
        {
            get
            {
                var methodName = "Eldeza.Collaboration.Visualization.ConcurrentCommitsListViewModel.get_ErrorMessage";
                var args = new StringBuilder();

                _logger.Debug("{MethodName} is called {Arguments}",
                    methodName,
                    args.ToString()
                );

                var sw = Stopwatch.StartNew();
                try
                {
                    var ret = __item0.ErrorMessage;
                    sw.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                        methodName,
                        ret,
                        sw.ElapsedMilliseconds
                    );
                    return ret;
                }
                catch (Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}",
                        methodName,
                        ex
                    );
                    throw;
                }
            }
        }

        /// <summary>
        /// The command object is handed out as-is, so Execute and CanExecute calls on it go
        /// straight to the target's command and are not logged by this proxy.
        /// </summary>
        public ICommand? PushCommand
        {
            get
            {
                var methodName = "Eldeza.Collaboration.Visualization.ConcurrentCommitsListViewModel.get_PushCommand";
                var args = new StringBuilder();

                _logger.Debug("{MethodName} is called {Arguments}",
                    methodName,
                    args.ToString()
                );

                var sw = Stopwatch.StartNew();
                try
                {
                    var ret = __item0.PushCommand;
                    sw.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                        methodName,
                        ret,
                        sw.ElapsedMilliseconds
                    );
                    return ret;
                }
                catch (Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}",
                        methodName,
                        ex
                    );
                    throw;
                }
            }
        }

        /// <summary>
        /// As with PushCommand, only fetching the command is logged, not running it.
        /// </summary>
        public ICommand? PushSelectedCommitCommand
        {
            get
            {
                var methodName = "Eldeza.Collaboration.Visualization.ConcurrentCommitsListViewModel.get_PushSelectedCommitCommand";
                var args = new StringBuilder();

                _logger.Debug("{MethodName} is called {Arguments}",
                    methodName,
                    args.ToString()
                );

                var sw = Stopwatch.StartNew();
                try
                {
                    var ret = __item0.PushSelectedCommitCommand;
                    sw.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                        methodName,
                        ret,
                        sw.ElapsedMilliseconds
                    );
                    return ret;
                }
                catch (Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}",
                        methodName,
                        ex
                    );
                    throw;
                }
            }
        }

        /// <summary>
        /// Unlike the other commands this one is declared non-nullable, yet the proxy adds no check
        /// and returns exactly what the target gives.
        /// </summary>
        public ICommand PullCommand
        {
            get
            {
                var methodName = "Eldeza.Collaboration.Visualization.ConcurrentCommitsListViewModel.get_PullCommand";
                var args = new StringBuilder();

                _logger.Debug("{MethodName} is called {Arguments}",
                    methodName,
                    args.ToString()
                );

                var sw = Stopwatch.StartNew();
                try
                {
                    var ret = __item0.PullCommand;
                    sw.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                        methodName,
                        ret,
                        sw.ElapsedMilliseconds
                    );
                    return ret;
                }
                catch (Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}",
                        methodName,
                        ex
                    );
                    throw;
                }
            }
        }

        /// <summary>
        /// Only the fetch of the merge command passes through the logging wrapper.
        /// </summary>
        public ICommand? MergeCommand
        {
            get
            {
                var methodName = "Eldeza.Collaboration.Visualization.ConcurrentCommitsListViewModel.get_MergeCommand";
                var args = new StringBuilder();

                _logger.Debug("{MethodName} is called {Arguments}",
                    methodName,
                    args.ToString()
                );

                var sw = Stopwatch.StartNew();
                try
                {
                    var ret = __item0.MergeCommand;
                    sw.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                        methodName,
                        ret,
                        sw.ElapsedMilliseconds
                    );
                    return ret;
                }
                catch (Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}",
                        methodName,
                        ex
                    );
                    throw;
                }
            }
        }

        /// <summary>
        /// The last of the command getters follows the same get, forward and log sequence, with the
        /// command object logged as the return value.
        /// </summary>
        public ICommand? CheckoutCommand
        {
            get
            {
                var methodName = "Eldeza.Collaboration.Visualization.ConcurrentCommitsListViewModel.get_CheckoutCommand";
                var args = new StringBuilder();

                _logger.Debug("{MethodName} is called {Arguments}",
                    methodName,
                    args.ToString()
                );

                var sw = Stopwatch.StartNew();
                try
                {
                    var ret = __item0.CheckoutCommand;
                    sw.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                        methodName,
                        ret,
                        sw.ElapsedMilliseconds
                    );
                    return ret;
                }
                catch (Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}",
                        methodName,
                        ex
                    );
                    throw;
                }
            }
        }
    }
}
