/*
 * Logs each TryMerge call on a wrapped IConcurrentTraceMerger. On entry it logs both trace ids and
 * the write access at debug level; afterwards it logs the success flag with the elapsed whole
 * milliseconds. If the merge throws, it logs a warning and rethrows. The merged trace passes
 * through the out parameter directly from the target, so callers keep the MaybeNullWhen(false)
 * contract.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

namespace Eldeza.ServerUtils.Trace.Merge {
    /// <inheritdoc cref="IConcurrentTraceMerger"/>
    [InterceptorProxyClassAttribute]
    [DebuggerStepThrough]
    internal sealed class CallLoggerForConcurrentTraceMerger : IConcurrentTraceMerger
    {
        /// <summary>
        /// The merger that receives writeAccess; the proxy itself never reads or writes the
        /// repository.
        /// </summary>
        private readonly IConcurrentTraceMerger __item0;
        private readonly ILogger _logger;

        /// <summary>
        /// Create a <see cref="CallLoggerForConcurrentTraceMerger"/> instance.
        /// </summary>
        /// <param name="__value">Target <see cref="IConcurrentTraceMerger"/> instance.</param>
        /// <param name="logger">Logger for method calls.</param>
        /// <exception cref="ArgumentNullException">
        /// Value of the <paramref name="__value"/> or <paramref name="logger"/> is "null".
        /// </exception>
        internal CallLoggerForConcurrentTraceMerger(IConcurrentTraceMerger __value, ILogger logger) {
            // Null checks run before any field is assigned, so an incomplete proxy is never
            // created.
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }

        #region IConcurrentTraceMerger implementation
        /// <inheritdoc/>
        public bool TryMerge(Eldeza.ModelsRepository.DataProvider.ProductInstanceId traceToStretchId, Eldeza.ModelsRepository.DataProvider.ProductInstanceId traceToRemoveId, Eldeza.ModelsRepository.Connection.RepositoryWriteAccess writeAccess, [MaybeNullWhen(false)] out Eldeza.ModelsRepository.Products.IProductInstance mergedTrace) {
            // The logged name is ConcurrentTraceMerger.TryMerge, which ties the log entries to the
            // implementation.
            const string __method = "Eldeza.ServerUtils.Trace.Merge.ConcurrentTraceMerger.TryMerge";
            var __stringBuilder = new StringBuilder();
            __stringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.ProductInstanceId traceToStretchId = {traceToStretchId} ");
            __stringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.ProductInstanceId traceToRemoveId = {traceToRemoveId} ");
            // The write access is logged through its ToString, like the two ids.
            __stringBuilder.Append($"Eldeza.ModelsRepository.Connection.RepositoryWriteAccess writeAccess = {writeAccess} ");

            _logger.Debug("{MethodName} is called {Arguments}", __method, __stringBuilder.ToString());

            var stopwatch = Stopwatch.StartNew();

            try {
                // The target assigns mergedTrace; the attribute promises it may be null only when
                // the result is false.
                var __result = __item0.TryMerge(traceToStretchId, traceToRemoveId, writeAccess, out mergedTrace);

                stopwatch.Stop();

                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __method, __result, stopwatch.ElapsedMilliseconds);

                return __result;
            }
            catch (Exception exception) {
                // The warning is written before the rethrow, so a failed merge is logged even if a
                // caller later swallows the exception.
                _logger.Warning("{MethodName} throws {@Exception}", __method, exception);

                // A bare throw keeps the original stack trace for callers.
                throw;
            }
        }
        #endregion
    }
}
