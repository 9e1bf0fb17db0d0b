/*
 * Wraps one object that both subscribes to detail-levels-ready events and reports changed
 * instances, and logs the calls made on it. The constructor casts that single object to three
 * interfaces and hooks its InstancesChanged event. The event accessors and OnRaise each follow the
 * same sequence: log a debug entry with the arguments, start a stopwatch, do the work, then log
 * the elapsed milliseconds. On an exception they log a warning and rethrow instead. Instance sets
 * raised by the inner object are passed on to this wrapper's own subscribers, with the wrapper as
 * sender.
 */
using System;
using System.Threading.Tasks;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.CadViewEntities.MeshDetailLevelsStoring;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;
using System.Collections.Concurrent;
using Eldeza.Container;
namespace Eldeza.CadViewDocuments.Synchronization
{
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    internal sealed class CallLoggerForConcurrentDetailLevelsAreReadyUpdateNotifier : IConcurrentInstanceUpdateNotifier, IConcurrentEventSubscriber<IConcurrentInstanceDetailLevelsStorage, DetailLevelsAreReadyEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>, IConcurrentEventSubscriber
    {
        private readonly IConcurrentEventSubscriber __item0;
        /// <summary>
        /// The inner object seen as the typed subscriber; OnRaise forwards to it.
        /// </summary>
        private readonly IConcurrentEventSubscriber<IConcurrentInstanceDetailLevelsStorage, DetailLevelsAreReadyEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy> __item1;
        /// <summary>
        /// The same inner object seen as a notifier; it is used only to hook its InstancesChanged
        /// event in the constructor.
        /// </summary>
        private readonly IConcurrentInstanceUpdateNotifier __item2;
        private readonly Prisarix.Common.Logging.ILogger _logger;
        /// <summary>
        /// Backing delegate for the event below. It holds this wrapper's subscribers, which are
        /// kept apart from the inner object's own subscriber list.
        /// </summary>
        private event global::System.EventHandler<global::Prisarix.Collections.WriteProtected.Constant.Set.ConstantSet<Eldeza.ModelsRepository.DataProvider.InstanceId>> Eldeza_CadViewDocuments_Synchronization_IConcurrentInstanceUpdateNotifier_InstancesChanged;
        /// <summary>
        /// Explicit implementation, so the event is reachable only through an
        /// IConcurrentInstanceUpdateNotifier reference. Subscribing here edits only the private
        /// delegate above and never touches the inner object.
        /// </summary>
        event global::System.EventHandler<global::Prisarix.Collections.WriteProtected.Constant.Set.ConstantSet<Eldeza.ModelsRepository.DataProvider.InstanceId>> IConcurrentInstanceUpdateNotifier.InstancesChanged
        {
            add
            {
                // The logged name leaves out the CallLoggerFor prefix, so entries read as calls to
                // the notifier rather than to this wrapper.
                const string methodName = "Eldeza.CadViewDocuments.Synchronization.ConcurrentDetailLevelsAreReadyUpdateNotifier.add_InstancesChanged";
                var methodArguments = new global::System.Text.StringBuilder();
                // A null handler formats as nothing after the equals sign. The trailing space is
                // appended in every case.
                methodArguments.Append($"System.EventHandler<Prisarix.Collections.WriteProtected.Constant.Set.ConstantSet<Eldeza.ModelsRepository.DataProvider.InstanceId>>? {nameof(value)} = {value} ");
                // This entry and the formatting above run before the try. A failure here escapes
                // without a warning entry and leaves the subscriber list unchanged.
                Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", 
                    (methodName), (methodArguments.ToString()));
                var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Adding the same handler twice makes it run twice for each raised set.
                    Eldeza_CadViewDocuments_Synchronization_IConcurrentInstanceUpdateNotifier_InstancesChanged += value;
                    // The stopwatch is stopped only on success, so the warning path records no
                    // duration.
                    stopwatch.Stop();
                    // ElapsedMilliseconds truncates, so a step taking 0.4 ms logs as 0.
                    Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", 
                        (methodName), (stopwatch.ElapsedMilliseconds));
                }
                catch (global::System.Exception ex)
                {
                    Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", (methodName), ex);
                    // throw; rethrows the same exception with its original stack trace after the
                    // warning is written.
                    throw;
                }
            }
            remove
            {
                const string methodName = "Eldeza.CadViewDocuments.Synchronization.ConcurrentDetailLevelsAreReadyUpdateNotifier.remove_InstancesChanged";
                var methodArguments = new global::System.Text.StringBuilder();
                methodArguments.Append($"System.EventHandler<Prisarix.Collections.WriteProtected.Constant.Set.ConstantSet<Eldeza.ModelsRepository.DataProvider.InstanceId>>? {nameof(value)} = {value} ");
                Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", 
                    (methodName), (methodArguments.ToString()));
                var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Removing a handler that was never added leaves the list as it is and does
                    // not throw. If a handler was added twice, each call removes one copy.
                    Eldeza_CadViewDocuments_Synchronization_IConcurrentInstanceUpdateNotifier_InstancesChanged -= value;
                    stopwatch.Stop();
                    Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", 
                        (methodName), (stopwatch.ElapsedMilliseconds));
                }
                catch (global::System.Exception ex)
                {
                    Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", (methodName), ex);
                    throw;
                }
            }
        }
        /// <summary>
        /// Runs on whatever thread the inner object raises on, and writes no log entry. The inner
        /// object is replaced by this wrapper as sender. With no subscribers the set is dropped. A
        /// subscriber's exception propagates back into the inner raise and skips the subscribers
        /// after it.
        /// </summary>
        private void Eldeza_CadViewDocuments_Synchronization_IConcurrentInstanceUpdateNotifier_EventHandler_InstancesChanged(object sender, global::Prisarix.Collections.WriteProtected.Constant.Set.ConstantSet<Eldeza.ModelsRepository.DataProvider.InstanceId> e)
        {
            Eldeza_CadViewDocuments_Synchronization_IConcurrentInstanceUpdateNotifier_InstancesChanged?.Invoke(this, e);
        }
        /// <summary>
        /// Takes object because the argument must implement all three interfaces. If one is
        /// missing, the casts below throw InvalidCastException.
        /// </summary>
        internal CallLoggerForConcurrentDetailLevelsAreReadyUpdateNotifier(object __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = (IConcurrentEventSubscriber)__value;
            __item1 = (IConcurrentEventSubscriber<IConcurrentInstanceDetailLevelsStorage, DetailLevelsAreReadyEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>)__value;
            __item2 = (IConcurrentInstanceUpdateNotifier)__value;
            // Hooked last, so if any cast fails the inner object never holds a handler into a
            // partly built wrapper. After this line the inner object holds a reference to this
            // wrapper through the handler.
            __item2.InstancesChanged += Eldeza_CadViewDocuments_Synchronization_IConcurrentInstanceUpdateNotifier_EventHandler_InstancesChanged;
        }
        /// <summary>
        /// Returns the inner Task without awaiting it. The returns entry and its duration therefore
        /// cover only the time until the Task is handed back. Only exceptions thrown before that
        /// reach the catch. A fault completing the Task later goes to whoever awaits it.
        /// </summary>
        public Task OnRaise(EventPack<DetailLevelsAreReadyEventArgs> pack)
        {
            const string methodName = "Eldeza.CadViewDocuments.Synchronization.ConcurrentDetailLevelsAreReadyUpdateNotifier.OnRaise";
            var methodArguments = new global::System.Text.StringBuilder();
            methodArguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.CadViewEntities.MeshDetailLevelsStoring.DetailLevelsAreReadyEventArgs> {nameof(pack)} = {pack} ");
            Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", 
                (methodName), (methodArguments.ToString()));
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = __item1.OnRaise(pack);
                stopwatch.Stop();
                // ReturnValue is the Task object itself, not its outcome.
                Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", 
                    (methodName), (result), (stopwatch.ElapsedMilliseconds));
                return result;
            }
            catch (global::System.Exception ex)
            {
                Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", (methodName), ex);
                throw;
            }
        }
    }
}
