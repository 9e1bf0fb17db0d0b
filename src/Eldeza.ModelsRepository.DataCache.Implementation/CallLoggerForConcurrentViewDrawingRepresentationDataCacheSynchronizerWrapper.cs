/*
 * Logs calls to the open-drawing-view cache synchronizer by wrapping one
 * IConcurrentOnOpenDrawingViewCacheSynchronizer and forwarding its single method. The call is
 * framed by a Debug entry line with the view id list, a stopwatch around the inner call, and a
 * Debug exit line with elapsed whole milliseconds. If it fails, a Warning line is written instead
 * and the exception is rethrown unchanged.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;
using Prisarix.Collections.WriteProtected.Constant.List;
using System.Diagnostics;
using System.Text;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    internal sealed class CallLoggerForConcurrentViewDrawingRepresentationDataCacheSynchronizerWrapper : global::Eldeza.ModelsRepository.DataCache.Synchronization.IConcurrentOnOpenDrawingViewCacheSynchronizer
    {
        private readonly global::Eldeza.ModelsRepository.DataCache.Synchronization.IConcurrentOnOpenDrawingViewCacheSynchronizer __item0;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        /// <summary>
        /// The wrapped synchronizer arrives already typed as the interface, so no cast is needed
        /// and any implementation is accepted.
        /// </summary>
        internal CallLoggerForConcurrentViewDrawingRepresentationDataCacheSynchronizerWrapper(global::Eldeza.ModelsRepository.DataCache.Synchronization.IConcurrentOnOpenDrawingViewCacheSynchronizer __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            // A null synchronizer or logger throws here, so neither field is ever null after
            // construction.
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, "__value");
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, "logger");
            _logger = logger;
            this.__item0 = __value;
        }

        public void EnsureCacheCreated(global::Prisarix.Collections.WriteProtected.Constant.List.ConstantList<global::Eldeza.ModelsRepository.DataProvider.ViewId> viewIds)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentViewDrawingRepresentationDataCacheSynchronizerWrapper.EnsureCacheCreated";
            var stringBuilder = new global::System.Text.StringBuilder();
            // The list is logged through its ToString, so what appears depends on how ConstantList
            // formats itself.
            stringBuilder.Append($"Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.ModelsRepository.DataProvider.ViewId> viewIds = {viewIds} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            global::System.Diagnostics.Stopwatch stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The view ids go straight through. The inner synchronizer decides what happens
                // for an empty list or duplicate ids.
                this.__item0.EnsureCacheCreated(viewIds);
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopWatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception exception)
            {
                // On failure, elapsed time is not logged. The bare throw keeps the original stack
                // trace for callers.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
}
