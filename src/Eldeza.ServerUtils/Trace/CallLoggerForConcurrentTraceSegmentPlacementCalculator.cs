/*
 * Wraps an IConcurrentTraceSegmentPlacementCalculator and forwards both of its operations,
 * TryCalculatePlacement and GetEndpointRoll, with the same logging around each. Each call writes a
 * debug entry with the arguments, makes the call, then writes a debug entry with the result and
 * the elapsed whole milliseconds, or a warning before rethrowing any exception. The two methods
 * share only the target and logger fields, and both are fixed at construction. Calls therefore
 * carry no state from one to the next and may come in any order.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

namespace Eldeza.ServerUtils.Trace {
    /// <inheritdoc cref="IConcurrentTraceSegmentPlacementCalculator"/>
    [InterceptorProxyClassAttribute]
    [DebuggerStepThrough]
    internal sealed class CallLoggerForConcurrentTraceSegmentPlacementCalculator : IConcurrentTraceSegmentPlacementCalculator
    {
        /// <summary>
        /// Receives every forwarded call; placement and roll results come entirely from this
        /// instance.
        /// </summary>
        private readonly IConcurrentTraceSegmentPlacementCalculator __item0;
        private readonly ILogger _logger;

        /// <summary>
        /// Create a <see cref="CallLoggerForConcurrentTraceSegmentPlacementCalculator"/> instance.
        /// </summary>
        /// <param name="__value">Target <see cref="IConcurrentTraceSegmentPlacementCalculator"/> instance.</param>
        /// <param name="logger">Logger for method calls.</param>
        /// <exception cref="ArgumentNullException">
        /// Value of the <paramref name="__value"/> or <paramref name="logger"/> is "null".
        /// </exception>
        internal CallLoggerForConcurrentTraceSegmentPlacementCalculator(IConcurrentTraceSegmentPlacementCalculator __value, ILogger logger) {
            // The null checks run first, so a proxy never exists without both a target and a
            // logger.
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }

        #region IConcurrentTraceSegmentPlacementCalculator implementation
        /// <inheritdoc/>
        public bool TryCalculatePlacement(Eldeza.ModelsRepository.BasicData.TraceGeometry productGeometry, Eldeza.ModelsRepository.BasicData.TraceAxisPlacement traceAxis, Eldeza.ServerUtils.Trace.TraceSegmentConnection? startConnection, out Eldeza.ServerUtils.Trace.TraceSegmentPlacement? placement) {
            // Named after ConcurrentTraceSegmentPlacementCalculator so that log entries point at
            // the implementation, not at the wrapper.
            const string __method = "Eldeza.ServerUtils.Trace.ConcurrentTraceSegmentPlacementCalculator.TryCalculatePlacement";
            var __stringBuilder = new StringBuilder();
            __stringBuilder.Append($"Eldeza.ModelsRepository.BasicData.TraceGeometry productGeometry = {productGeometry} ");
            __stringBuilder.Append($"Eldeza.ModelsRepository.BasicData.TraceAxisPlacement traceAxis = {traceAxis} ");
            // Nullable arguments such as startConnection are accepted and forwarded as they are;
            // the proxy adds no check for them.
            __stringBuilder.Append($"Eldeza.ServerUtils.Trace.TraceSegmentConnection? startConnection = {startConnection} ");

            _logger.Debug("{MethodName} is called {Arguments}", __method, __stringBuilder.ToString());

            var stopwatch = Stopwatch.StartNew();

            try {
                // The target writes the out placement itself, so on a false return the caller gets
                // whatever the target left in it.
                var __result = __item0.TryCalculatePlacement(productGeometry, traceAxis, startConnection, out placement);

                stopwatch.Stop();

                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __method, __result, stopwatch.ElapsedMilliseconds);

                return __result;
            }
            catch (Exception exception) {
                _logger.Warning("{MethodName} throws {@Exception}", __method, exception);

                throw;
            }
        }

        /// <inheritdoc/>
        public Eldeza.ServerUtils.Trace.TraceCenterAxisRoll GetEndpointRoll(Eldeza.ModelsRepository.BasicData.TraceGeometry traceGeometry, Eldeza.ModelsRepository.BasicData.TraceAxisPlacement traceAxis, Eldeza.ServerUtils.Trace.JointElementPlacement? jointElement, Eldeza.ModelsRepository.BasicData.ConnectionForJointElement victimConnection) {
            // Each method has its own name constant, so the two operations can be told apart in
            // the same log stream.
            const string __method = "Eldeza.ServerUtils.Trace.ConcurrentTraceSegmentPlacementCalculator.GetEndpointRoll";
            var __stringBuilder = new StringBuilder();
            __stringBuilder.Append($"Eldeza.ModelsRepository.BasicData.TraceGeometry traceGeometry = {traceGeometry} ");
            __stringBuilder.Append($"Eldeza.ModelsRepository.BasicData.TraceAxisPlacement traceAxis = {traceAxis} ");
            __stringBuilder.Append($"Eldeza.ServerUtils.Trace.JointElementPlacement? jointElement = {jointElement} ");
            __stringBuilder.Append($"Eldeza.ModelsRepository.BasicData.ConnectionForJointElement victimConnection = {victimConnection} ");

            _logger.Debug("{MethodName} is called {Arguments}", __method, __stringBuilder.ToString());

            var stopwatch = Stopwatch.StartNew();

            try {
                // GetEndpointRoll has no success flag; the returned TraceCenterAxisRoll is logged
                // through its ToString and handed back unchanged.
                var __result = __item0.GetEndpointRoll(traceGeometry, traceAxis, jointElement, victimConnection);

                stopwatch.Stop();

                // As in TryCalculatePlacement, the elapsed time truncates to whole milliseconds,
                // so 2.7 ms is logged as 2.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __method, __result, stopwatch.ElapsedMilliseconds);

                return __result;
            }
            catch (Exception exception) {
                _logger.Warning("{MethodName} throws {@Exception}", __method, exception);

                // Only the warning is added; the exception propagates with its original stack
                // trace.
                throw;
            }
        }
        #endregion
    }
}
