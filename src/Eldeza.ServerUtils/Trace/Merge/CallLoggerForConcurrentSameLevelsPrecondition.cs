/*
 * Wraps an IConcurrentTraceMergePrecondition and adds call logging around its Check. On entry the
 * two traces are logged at debug level; on return the boolean verdict and the elapsed whole
 * milliseconds are logged. When Check throws, a warning is written and the exception propagates
 * unchanged. Only the wrapped precondition decides the result; the proxy never alters it.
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
    internal sealed class CallLoggerForConcurrentSameLevelsPrecondition : IConcurrentTraceMergePrecondition
    {
        /// <summary>
        /// The precondition whose verdict is forwarded; it stays fixed for the lifetime of the
        /// proxy.
        /// </summary>
        private readonly IConcurrentTraceMergePrecondition __item0;
        private readonly ILogger _logger;

        /// <summary>
        /// Create a <see cref="CallLoggerForConcurrentSameLevelsPrecondition"/> instance.
        /// </summary>
        /// <param name="__value">Target <see cref="IConcurrentTraceMergePrecondition"/> instance.</param>
        /// <param name="logger">Logger for method calls.</param>
        /// <exception cref="ArgumentNullException">
        /// Value of the <paramref name="__value"/> or <paramref name="logger"/> is "null".
        /// </exception>
        internal CallLoggerForConcurrentSameLevelsPrecondition(IConcurrentTraceMergePrecondition __value, ILogger logger) {
            // A null target or logger throws here before any field is written.
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }

        #region IConcurrentTraceMergePrecondition implementation
        /// <inheritdoc/>
        public bool Check(Eldeza.ModelsRepository.Products.IReadOnlyProductInstance traceToStretch, Eldeza.ModelsRepository.Products.IReadOnlyProductInstance traceToRemove) {
            // Identifies ConcurrentSameLevelsPrecondition in the logs, even though the target is
            // typed only as the interface.
            const string __method = "Eldeza.ServerUtils.Trace.Merge.ConcurrentSameLevelsPrecondition.Check";
            var __stringBuilder = new StringBuilder();
            // Both traces appear in the log through their ToString, so the detail shown depends on
            // the instance passed in.
            __stringBuilder.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProductInstance traceToStretch = {traceToStretch} ");
            __stringBuilder.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProductInstance traceToRemove = {traceToRemove} ");

            _logger.Debug("{MethodName} is called {Arguments}", __method, __stringBuilder.ToString());

            var stopwatch = Stopwatch.StartNew();

            try {
                var __result = __item0.Check(traceToStretch, traceToRemove);

                stopwatch.Stop();

                // A false result means this precondition blocks the merge; the verdict is returned
                // as it is.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __method, __result, stopwatch.ElapsedMilliseconds);

                return __result;
            }
            catch (Exception exception) {
                _logger.Warning("{MethodName} throws {@Exception}", __method, exception);

                // A bare throw keeps the original stack trace, and the warning above has already
                // recorded the failure.
                throw;
            }
        }
        #endregion
    }
}
