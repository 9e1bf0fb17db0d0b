/*
 * Logs calls to OnRaise on one subscriber of source-scene-updated events whose sender type is
 * object. The constructor casts the given object to the typed and non-generic subscriber
 * interfaces. OnRaise logs its argument, forwards the pack to the typed interface, and logs the
 * returned Task with the elapsed time; on an exception it logs a warning and rethrows.
 */
using System;
using System.Threading.Tasks;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Editor.Basic.Events.Views;
using Prisarix.Common.Logging;
using System.Collections.Concurrent;
using Eldeza.Container;
namespace Eldeza.CadViewDocuments.Synchronization
{
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    internal sealed class CallLoggerForConcurrentSourceSceneUpdatedClipRedrawReactor : IConcurrentEventSubscriber<object, SourceSceneUpdatedEventArgs, IStraightPublishStrategy, IAnyThreadExecutorStrategy>, IConcurrentEventSubscriber
    {
        private readonly IConcurrentEventSubscriber __item0;
        private readonly IConcurrentEventSubscriber<object, SourceSceneUpdatedEventArgs, IStraightPublishStrategy, IAnyThreadExecutorStrategy> __item1;
        private readonly Prisarix.Common.Logging.ILogger _logger;
        /// <summary>
        /// Takes object. If the argument lacks either subscriber interface, the casts throw
        /// InvalidCastException after the null checks.
        /// </summary>
        internal CallLoggerForConcurrentSourceSceneUpdatedClipRedrawReactor(object __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = (IConcurrentEventSubscriber)__value;
            __item1 = (IConcurrentEventSubscriber<object, SourceSceneUpdatedEventArgs, IStraightPublishStrategy, IAnyThreadExecutorStrategy>)__value;
        }
        /// <summary>
        /// Returns the inner Task unawaited, so the elapsed time covers only the synchronous part.
        /// A fault surfacing later inside the Task is not caught or logged here.
        /// </summary>
        public Task OnRaise(EventPack<SourceSceneUpdatedEventArgs> pack)
        {
            const string methodName = "Eldeza.CadViewDocuments.Synchronization.ConcurrentSourceSceneUpdatedClipRedrawReactor.OnRaise";
            var methodArguments = new global::System.Text.StringBuilder();
            methodArguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.Editor.Basic.Events.Views.SourceSceneUpdatedEventArgs> {nameof(pack)} = {pack} ");
            Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", 
                (methodName), (methodArguments.ToString()));
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = __item1.OnRaise(pack);
                stopwatch.Stop();
                // ReturnValue is the Task object, not what it completes with.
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
