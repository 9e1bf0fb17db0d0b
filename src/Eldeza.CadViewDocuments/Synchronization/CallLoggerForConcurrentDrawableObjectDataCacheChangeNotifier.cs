/*
 * Wraps one object that subscribes to drawable-object data cache changes at any level and also
 * reports changed instances, and logs each call made on it. The constructor casts the object to
 * three interfaces and subscribes to its InstancesChanged event. Each accessor and OnRaise first
 * writes a debug entry with its arguments, then times the step and logs the milliseconds taken. If
 * the step throws, it logs a warning and rethrows. Changed-instance sets from the inner object
 * reach this wrapper's subscribers with the wrapper as sender.
 */
using System;
using System.Threading.Tasks;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.DataCache;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;
using System.Collections.Concurrent;
using Eldeza.Container;
namespace Eldeza.CadViewDocuments.Synchronization
{
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    internal sealed class CallLoggerForConcurrentDrawableObjectDataCacheChangeNotifier : IConcurrentInstanceUpdateNotifier, IConcurrentEventSubscriber<IDataCacheEntry<IDrawableObjectData>, AnyLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>, IConcurrentEventSubscriber
    {
        private readonly IConcurrentEventSubscriber __item0;
        /// <summary>
        /// The typed subscriber view of the inner object; OnRaise calls through it.
        /// </summary>
        private readonly IConcurrentEventSubscriber<IDataCacheEntry<IDrawableObjectData>, AnyLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy> __item1;
        /// <summary>
        /// The notifier view of the inner object; it is used only for the event hookup in the
        /// constructor.
        /// </summary>
        private readonly IConcurrentInstanceUpdateNotifier __item2;
        private readonly Prisarix.Common.Logging.ILogger _logger;
        /// <summary>
        /// Holds the handlers attached to this wrapper. They are separate from the handlers the
        /// inner object keeps.
        /// </summary>
        private event global::System.EventHandler<global::Prisarix.Collections.WriteProtected.Constant.Set.ConstantSet<Eldeza.ModelsRepository.DataProvider.InstanceId>> Eldeza_CadViewDocuments_Synchronization_IConcurrentInstanceUpdateNotifier_InstancesChanged;
        /// <summary>
        /// Declared explicitly, so callers need an IConcurrentInstanceUpdateNotifier reference to
        /// subscribe. Adding or removing a handler here changes only the private delegate and does
        /// not reach the inner object.
        /// </summary>
        event global::System.EventHandler<global::Prisarix.Collections.WriteProtected.Constant.Set.ConstantSet<Eldeza.ModelsRepository.DataProvider.InstanceId>> IConcurrentInstanceUpdateNotifier.InstancesChanged
        {
            add
            {
                // The logged name is the notifier's name without the CallLoggerFor prefix.
                const string methodName = "Eldeza.CadViewDocuments.Synchronization.ConcurrentDrawableObjectDataCacheChangeNotifier.add_InstancesChanged";
                var methodArguments = new global::System.Text.StringBuilder();
                methodArguments.Append($"System.EventHandler<Prisarix.Collections.WriteProtected.Constant.Set.ConstantSet<Eldeza.ModelsRepository.DataProvider.InstanceId>>? {nameof(value)} = {value} ");
                // Runs before the try. If formatting or logging fails here, no warning is written
                // and no handler is added.
                Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", 
                    (methodName), (methodArguments.ToString()));
                var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // A handler added twice runs twice for each change set.
                    Eldeza_CadViewDocuments_Synchronization_IConcurrentInstanceUpdateNotifier_InstancesChanged += value;
                    // Stopped only when the add succeeds, so a failure logs no time.
                    stopwatch.Stop();
                    // The time is whole milliseconds, truncated: a 1.7 ms step logs as 1.
                    Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", 
                        (methodName), (stopwatch.ElapsedMilliseconds));
                }
                catch (global::System.Exception ex)
                {
                    Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", (methodName), ex);
                    // Rethrows the original exception, keeping its stack trace, once the warning
                    // is logged.
                    throw;
                }
            }
            remove
            {
                const string methodName = "Eldeza.CadViewDocuments.Synchronization.ConcurrentDrawableObjectDataCacheChangeNotifier.remove_InstancesChanged";
                var methodArguments = new global::System.Text.StringBuilder();
                methodArguments.Append($"System.EventHandler<Prisarix.Collections.WriteProtected.Constant.Set.ConstantSet<Eldeza.ModelsRepository.DataProvider.InstanceId>>? {nameof(value)} = {value} ");
                Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", 
                    (methodName), (methodArguments.ToString()));
                var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Removing an unknown handler changes nothing and raises no error. Duplicates
                    // come off one per call.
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
        /// Re-raises the inner object's set with this wrapper as sender, on the thread the inner
        /// object used, and logs nothing. If nobody is subscribed the set is discarded. An
        /// exception from a subscriber goes back into the inner raise and stops the subscribers
        /// that follow it.
        /// </summary>
        private void Eldeza_CadViewDocuments_Synchronization_IConcurrentInstanceUpdateNotifier_EventHandler_InstancesChanged(object sender, global::Prisarix.Collections.WriteProtected.Constant.Set.ConstantSet<Eldeza.ModelsRepository.DataProvider.InstanceId> e)
        {
            Eldeza_CadViewDocuments_Synchronization_IConcurrentInstanceUpdateNotifier_InstancesChanged?.Invoke(this, e);
        }
        /// <summary>
        /// The parameter is object because the argument must implement all three interfaces. A
        /// missing interface shows up as InvalidCastException from the casts.
        /// </summary>
        internal CallLoggerForConcurrentDrawableObjectDataCacheChangeNotifier(object __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = (IConcurrentEventSubscriber)__value;
            __item1 = (IConcurrentEventSubscriber<IDataCacheEntry<IDrawableObjectData>, AnyLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>)__value;
            __item2 = (IConcurrentInstanceUpdateNotifier)__value;
            // Subscribing comes after every cast, so a failed cast leaves the inner object without
            // a handler pointing at this wrapper.
            __item2.InstancesChanged += Eldeza_CadViewDocuments_Synchronization_IConcurrentInstanceUpdateNotifier_EventHandler_InstancesChanged;
        }
        /// <summary>
        /// Hands back the inner Task unawaited. The logged duration covers only the time until the
        /// Task is returned. Faults raised later inside the Task go to the awaiting caller, not to
        /// this catch.
        /// </summary>
        public Task OnRaise(EventPack<AnyLevelDataCacheChangedEventArgs> pack)
        {
            const string methodName = "Eldeza.CadViewDocuments.Synchronization.ConcurrentDrawableObjectDataCacheChangeNotifier.OnRaise";
            var methodArguments = new global::System.Text.StringBuilder();
            methodArguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> {nameof(pack)} = {pack} ");
            Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", 
                (methodName), (methodArguments.ToString()));
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = __item1.OnRaise(pack);
                stopwatch.Stop();
                // ReturnValue logs the Task instance, not its result or status at completion.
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
