/*
 * Forwards TryCalculateConnection to a wrapped IConcurrentTraceSegmentConnectionCalculator and
 * logs around the call. It writes a debug entry listing every argument, then a debug entry with
 * the result and the elapsed milliseconds, or a warning if the wrapped call throws. The target and
 * the logger are set once in the constructor and never change, so each proxy always forwards to
 * the same calculator. The out connection goes straight to the target, so callers see exactly what
 * the target wrote. DebuggerStepThrough makes the debugger step over this wrapper and into the
 * target.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

namespace Eldeza.ServerUtils.Trace {
    /// <inheritdoc cref="IConcurrentTraceSegmentConnectionCalculator"/>
    [InterceptorProxyClassAttribute]
    [DebuggerStepThrough]
    internal sealed class CallLoggerForConcurrentTraceSegmentConnectionCalculator : IConcurrentTraceSegmentConnectionCalculator
    {
        /// <summary>
        /// The calculator that does the real work; this proxy adds logging and nothing else.
        /// </summary>
        private readonly IConcurrentTraceSegmentConnectionCalculator __item0;
        private readonly ILogger _logger;

        /// <summary>
        /// Create a <see cref="CallLoggerForConcurrentTraceSegmentConnectionCalculator"/> instance.
        /// </summary>
        /// <param name="__value">Target <see cref="IConcurrentTraceSegmentConnectionCalculator"/> instance.</param>
        /// <param name="logger">Logger for method calls.</param>
        /// <exception cref="ArgumentNullException">
        /// Value of the <paramref name="__value"/> or <paramref name="logger"/> is "null".
        /// </exception>
        internal CallLoggerForConcurrentTraceSegmentConnectionCalculator(IConcurrentTraceSegmentConnectionCalculator __value, ILogger logger) {
            // Both arguments are checked before either field is assigned, so a null throws and no
            // instance is created.
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }

        #region IConcurrentTraceSegmentConnectionCalculator implementation
        /// <inheritdoc/>
        public bool TryCalculateConnection(Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess, Eldeza.ModelsRepository.BasicData.TraceGeometry productGeometry, Eldeza.ModelsRepository.BasicData.TraceAxisPlacement traceAxis, Eldeza.ModelsRepository.BasicData.ConnectionForJointElement victimConnection, Eldeza.ModelsRepository.BasicData.JointElementProductsWhitelist jointElementProductsWhitelist, out Eldeza.ServerUtils.Trace.TraceSegmentConnection connection) {
            // The logged name is that of the wrapped implementation, so log lines read as calls to
            // ConcurrentTraceSegmentConnectionCalculator itself.
            const string __method = "Eldeza.ServerUtils.Trace.ConcurrentTraceSegmentConnectionCalculator.TryCalculateConnection";
            var __stringBuilder = new StringBuilder();
            __stringBuilder.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");
            __stringBuilder.Append($"Eldeza.ModelsRepository.BasicData.TraceGeometry productGeometry = {productGeometry} ");
            __stringBuilder.Append($"Eldeza.ModelsRepository.BasicData.TraceAxisPlacement traceAxis = {traceAxis} ");
            __stringBuilder.Append($"Eldeza.ModelsRepository.BasicData.ConnectionForJointElement victimConnection = {victimConnection} ");
            __stringBuilder.Append($"Eldeza.ModelsRepository.BasicData.JointElementProductsWhitelist jointElementProductsWhitelist = {jointElementProductsWhitelist} ");

            _logger.Debug("{MethodName} is called {Arguments}", __method, __stringBuilder.ToString());

            // The stopwatch starts after the entry log, so the time spent building and writing the
            // argument text is not counted.
            var stopwatch = Stopwatch.StartNew();

            try {
                var __result = __item0.TryCalculateConnection(readAccess, productGeometry, traceAxis, victimConnection, jointElementProductsWhitelist, out connection);

                stopwatch.Stop();

                // ElapsedMilliseconds truncates to whole milliseconds, so a call that takes 0.9 ms
                // is logged as 0.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __method, __result, stopwatch.ElapsedMilliseconds);

                return __result;
            }
            catch (Exception exception) {
                _logger.Warning("{MethodName} throws {@Exception}", __method, exception);

                // A bare throw rethrows the same exception with its stack trace intact; on this
                // path the elapsed time is never logged.
                throw;
            }
        }
        #endregion
    }
}
