/*
 * Wraps one object that both schedules source-view clip redraws and reports changed instances, and
 * logs the calls made on it. The constructor casts the object to both interfaces and hooks the
 * inner InstancesChanged event. Sets raised there are re-raised to this wrapper's own subscribers
 * with the wrapper as sender. RequestRedrawForSourceView and the event accessors each log a debug
 * entry and run their step. They then log the elapsed milliseconds, or log a warning and rethrow.
 */
using System;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;
using System.Collections.Concurrent;
using Eldeza.Container;
namespace Eldeza.CadViewDocuments.Synchronization
{
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    internal sealed class CallLoggerForConcurrentSourceViewClipRedrawScheduler : IConcurrentInstanceUpdateNotifier, IConcurrentSourceViewClipRedrawScheduler
    {
        /// <summary>
        /// The notifier view of the inner object. It is used only to hook its event in the
        /// constructor.
        /// </summary>
        private readonly IConcurrentInstanceUpdateNotifier __item0;
        /// <summary>
        /// The scheduler view of the inner object. RequestRedrawForSourceView forwards through it.
        /// </summary>
        private readonly IConcurrentSourceViewClipRedrawScheduler __item1;
        private readonly Prisarix.Common.Logging.ILogger _logger;
        /// <summary>
        /// Handlers subscribed to this wrapper. This list is not shared with the inner object.
        /// </summary>
        private event global::System.EventHandler<global::Prisarix.Collections.WriteProtected.Constant.Set.ConstantSet<Eldeza.ModelsRepository.DataProvider.InstanceId>> Eldeza_CadViewDocuments_Synchronization_IConcurrentInstanceUpdateNotifier_InstancesChanged;
        /// <summary>
        /// Explicit implementation: callers subscribe through an IConcurrentInstanceUpdateNotifier
        /// reference, and adding or removing touches only the private delegate above.
        /// </summary>
        event global::System.EventHandler<global::Prisarix.Collections.WriteProtected.Constant.Set.ConstantSet<Eldeza.ModelsRepository.DataProvider.InstanceId>> IConcurrentInstanceUpdateNotifier.InstancesChanged
        {
            add
            {
                const string methodName = "Eldeza.CadViewDocuments.Synchronization.ConcurrentSourceViewClipRedrawScheduler.add_InstancesChanged";
                var methodArguments = new global::System.Text.StringBuilder();
                methodArguments.Append($"System.EventHandler<Prisarix.Collections.WriteProtected.Constant.Set.ConstantSet<Eldeza.ModelsRepository.DataProvider.InstanceId>>? {nameof(value)} = {value} ");
                // Runs before the try, so a failure in formatting or logging skips the warning and
                // leaves the handlers unchanged.
                Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", 
                    (methodName), (methodArguments.ToString()));
                var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // A handler added twice is called twice for each set.
                    Eldeza_CadViewDocuments_Synchronization_IConcurrentInstanceUpdateNotifier_InstancesChanged += value;
                    stopwatch.Stop();
                    // Only the success path logs a duration, truncated to whole milliseconds.
                    Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", 
                        (methodName), (stopwatch.ElapsedMilliseconds));
                }
                catch (global::System.Exception ex)
                {
                    Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", (methodName), ex);
                    throw;
                }
            }
            remove
            {
                const string methodName = "Eldeza.CadViewDocuments.Synchronization.ConcurrentSourceViewClipRedrawScheduler.remove_InstancesChanged";
                var methodArguments = new global::System.Text.StringBuilder();
                methodArguments.Append($"System.EventHandler<Prisarix.Collections.WriteProtected.Constant.Set.ConstantSet<Eldeza.ModelsRepository.DataProvider.InstanceId>>? {nameof(value)} = {value} ");
                Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", 
                    (methodName), (methodArguments.ToString()));
                var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Removing a handler that is not present is a silent no-op. A duplicated
                    // handler loses one copy per call.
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
        /// Called on the inner object's raising thread, without logging. It passes the set on with
        /// this wrapper as sender. With no subscribers the set is dropped. A subscriber's exception
        /// propagates into the inner raise and skips the remaining subscribers.
        /// </summary>
        private void Eldeza_CadViewDocuments_Synchronization_IConcurrentInstanceUpdateNotifier_EventHandler_InstancesChanged(object sender, global::Prisarix.Collections.WriteProtected.Constant.Set.ConstantSet<Eldeza.ModelsRepository.DataProvider.InstanceId> e)
        {
            Eldeza_CadViewDocuments_Synchronization_IConcurrentInstanceUpdateNotifier_InstancesChanged?.Invoke(this, e);
        }
        /// <summary>
        /// The argument must implement both interfaces. If it does not, a cast throws
        /// InvalidCastException before anything is subscribed.
        /// </summary>
        internal CallLoggerForConcurrentSourceViewClipRedrawScheduler(object __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = (IConcurrentInstanceUpdateNotifier)__value;
            __item1 = (IConcurrentSourceViewClipRedrawScheduler)__value;
            // Done after both casts, so a failed cast never leaves the inner object holding a
            // handler into this wrapper.
            __item0.InstancesChanged += Eldeza_CadViewDocuments_Synchronization_IConcurrentInstanceUpdateNotifier_EventHandler_InstancesChanged;
        }
        /// <summary>
        /// The view id is the only argument; it is logged before the inner call.
        /// </summary>
        public void RequestRedrawForSourceView(Eldeza.ModelsRepository.DataProvider.ViewId sourceViewId)
        {
            const string methodName = "Eldeza.CadViewDocuments.Synchronization.ConcurrentSourceViewClipRedrawScheduler.RequestRedrawForSourceView";
            var methodArguments = new global::System.Text.StringBuilder();
            methodArguments.Append($"Eldeza.ModelsRepository.DataProvider.ViewId {nameof(sourceViewId)} = {sourceViewId} ");
            Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", 
                (methodName), (methodArguments.ToString()));
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The wrapper adds no de-duplication or delay. Repeated requests for the same view
                // all reach the inner scheduler.
                __item1.RequestRedrawForSourceView(sourceViewId);
                stopwatch.Stop();
                Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", 
                    (methodName), (stopwatch.ElapsedMilliseconds));
            }
            catch (global::System.Exception ex)
            {
                Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", (methodName), ex);
                // Rethrows the original exception after the warning, with its stack trace
                // preserved.
                throw;
            }
        }
    }
}
