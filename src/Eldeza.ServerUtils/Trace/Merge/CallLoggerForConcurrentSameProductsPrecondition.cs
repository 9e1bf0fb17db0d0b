/*
 * Adds call logging to a wrapped IConcurrentTraceMergePrecondition's Check. The two trace
 * arguments are logged at debug level before the call, and the verdict with the elapsed whole
 * milliseconds after it. If Check throws, a warning is logged and the same exception is rethrown.
 * The wrapped instance and the logger never change after construction.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

namespace Eldeza.ServerUtils.Trace.Merge {
    /// <inheritdoc cref="IConcurrentTraceMergePrecondition"/>
    [InterceptorProxyClassAttribute]
    [DebuggerStepThrough]
    internal sealed class CallLoggerForConcurrentSameProductsPrecondition : IConcurrentTraceMergePrecondition
    {
        /// <summary>
        /// The wrapped precondition; its answer is the proxy's answer.
        /// </summary>
        private readonly IConcurrentTraceMergePrecondition __item0;
        private readonly ILogger _logger;

        /// <summary>
        /// Create a <see cref="CallLoggerForConcurrentSameProductsPrecondition"/> instance.
        /// </summary>
        /// <param name="__value">Target <see cref="IConcurrentTraceMergePrecondition"/> instance.</param>
        /// <param name="logger">Logger for method calls.</param>
        /// <exception cref="ArgumentNullException">
        /// Value of the <paramref name="__value"/> or <paramref name="logger"/> is "null".
        /// </exception>
        internal CallLoggerForConcurrentSameProductsPrecondition(IConcurrentTraceMergePrecondition __value, ILogger logger) {
            // Guard throws ArgumentNullException for a null target or logger, so both fields are
            // always set.
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }

        #region IConcurrentTraceMergePrecondition implementation
        /// <inheritdoc/>
        public bool Check(Eldeza.ModelsRepository.Products.IReadOnlyProductInstance traceToStretch, Eldeza.ModelsRepository.Products.IReadOnlyProductInstance traceToRemove) {
            // Logs the name ConcurrentSameProductsPrecondition, so entries from this proxy are
            // recognisable among the other precondition proxies.
            const string __method = "Eldeza.ServerUtils.Trace.Merge.ConcurrentSameProductsPrecondition.Check";
            var __stringBuilder = new StringBuilder();
            __stringBuilder.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProductInstance traceToStretch = {traceToStretch} ");
            __stringBuilder.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProductInstance traceToRemove = {traceToRemove} ");

            _logger.Debug("{MethodName} is called {Arguments}", __method, __stringBuilder.ToString());

            // Only the target's Check is timed, because the stopwatch starts after the entry log.
            var stopwatch = Stopwatch.StartNew();

            try {
                var __result = __item0.Check(traceToStretch, traceToRemove);

                stopwatch.Stop();

                // ElapsedMilliseconds is whole milliseconds, so fast checks usually log 0.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __method, __result, stopwatch.ElapsedMilliseconds);

                return __result;
            }
            catch (Exception exception) {
                _logger.Warning("{MethodName} throws {@Exception}", __method, exception);

                // The exception leaves unchanged, with its stack trace preserved, after the
                // warning is logged.
                throw;
            }
        }
        #endregion
    }
}
