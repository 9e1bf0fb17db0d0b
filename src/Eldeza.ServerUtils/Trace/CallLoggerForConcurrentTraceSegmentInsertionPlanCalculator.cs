/*
 * Logs calls to a wrapped IConcurrentTraceSegmentInsertionPlanCalculator without changing their
 * outcome. TryPlanSegmentInsertion writes its five input arguments at debug level, calls the
 * target, then logs the boolean result with the elapsed whole milliseconds. If the target throws,
 * a warning carrying the exception is logged and the same exception propagates. The out insertion
 * plan goes directly from the target to the caller, and the proxy never touches it.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

namespace Eldeza.ServerUtils.Trace {
    /// <inheritdoc cref="IConcurrentTraceSegmentInsertionPlanCalculator"/>
    [InterceptorProxyClassAttribute]
    [DebuggerStepThrough]
    internal sealed class CallLoggerForConcurrentTraceSegmentInsertionPlanCalculator : IConcurrentTraceSegmentInsertionPlanCalculator
    {
        /// <summary>
        /// The target implementation; the constructor sets it once and every forwarded call uses
        /// it.
        /// </summary>
        private readonly IConcurrentTraceSegmentInsertionPlanCalculator __item0;
        private readonly ILogger _logger;

        /// <summary>
        /// Create a <see cref="CallLoggerForConcurrentTraceSegmentInsertionPlanCalculator"/> instance.
        /// </summary>
        /// <param name="__value">Target <see cref="IConcurrentTraceSegmentInsertionPlanCalculator"/> instance.</param>
        /// <param name="logger">Logger for method calls.</param>
        /// <exception cref="ArgumentNullException">
        /// Value of the <paramref name="__value"/> or <paramref name="logger"/> is "null".
        /// </exception>
        internal CallLoggerForConcurrentTraceSegmentInsertionPlanCalculator(IConcurrentTraceSegmentInsertionPlanCalculator __value, ILogger logger) {
            // Guard rejects a null target or logger with ArgumentNullException before anything is
            // stored.
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }

        #region IConcurrentTraceSegmentInsertionPlanCalculator implementation
        /// <inheritdoc/>
        public bool TryPlanSegmentInsertion(Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess, Eldeza.ModelsRepository.DataProvider.ModelId traceToInsertId, Eldeza.ModelsRepository.BasicData.TraceAxisPlacement traceAxis, Eldeza.ModelsRepository.BasicData.TraceConnectionPointParameters previousTraceConnection, Eldeza.ModelsRepository.BasicData.JointElementProductsWhitelist jointElementProductsWhitelist, out Eldeza.ServerUtils.Trace.TraceSegmentInsertionPlan traceSegmentInsertionPlan) {
            // Logged as MethodName; it names ConcurrentTraceSegmentInsertionPlanCalculator rather
            // than this proxy, so log entries group under the real implementation.
            const string __method = "Eldeza.ServerUtils.Trace.ConcurrentTraceSegmentInsertionPlanCalculator.TryPlanSegmentInsertion";
            var __stringBuilder = new StringBuilder();
            // Each argument is rendered through its ToString as type, name and value, with a
            // trailing space separating the entries.
            __stringBuilder.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");
            __stringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.ModelId traceToInsertId = {traceToInsertId} ");
            __stringBuilder.Append($"Eldeza.ModelsRepository.BasicData.TraceAxisPlacement traceAxis = {traceAxis} ");
            __stringBuilder.Append($"Eldeza.ModelsRepository.BasicData.TraceConnectionPointParameters? previousTraceConnection = {previousTraceConnection} ");
            __stringBuilder.Append($"Eldeza.ModelsRepository.BasicData.JointElementProductsWhitelist jointElementProductsWhitelist = {jointElementProductsWhitelist} ");

            _logger.Debug("{MethodName} is called {Arguments}", __method, __stringBuilder.ToString());

            // Timing covers only the target call, because the stopwatch starts after the entry log
            // is written.
            var stopwatch = Stopwatch.StartNew();

            try {
                var __result = __item0.TryPlanSegmentInsertion(readAccess, traceToInsertId, traceAxis, previousTraceConnection, jointElementProductsWhitelist, out traceSegmentInsertionPlan);

                stopwatch.Stop();

                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __method, __result, stopwatch.ElapsedMilliseconds);

                // The target's bool is returned unchanged, so a false result still reaches the
                // caller along with whatever plan the target assigned.
                return __result;
            }
            catch (Exception exception) {
                _logger.Warning("{MethodName} throws {@Exception}", __method, exception);

                // Rethrowing with a bare throw keeps the original stack trace, so the proxy does
                // not hide where the failure happened.
                throw;
            }
        }
        #endregion
    }
}
