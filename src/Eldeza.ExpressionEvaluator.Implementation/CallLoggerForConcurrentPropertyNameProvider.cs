/*
 * Logging decorator for IConcurrentPropertyNameProvider. GetPropertyName logs the index at Debug
 * and forwards it to the wrapped provider. It then logs the returned name and the elapsed
 * milliseconds, or it logs any exception at Warning and rethrows it. Both constructor arguments
 * must be non-null.
 */
using Eldeza.Interceptors;
using Prisarix.Common.Logging;
using System.Diagnostics;

namespace Eldeza.ExpressionEvaluator.Implementation
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentPropertyNameProvider : IConcurrentPropertyNameProvider
    {
        private readonly IConcurrentPropertyNameProvider __item0;
        private readonly ILogger _logger;

        internal CallLoggerForConcurrentPropertyNameProvider(IConcurrentPropertyNameProvider __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }

        public string GetPropertyName(int index)
        {
            const string methodName = "Eldeza.ExpressionEvaluator.Implementation.ConcurrentPropertyNameProvider.GetPropertyName";
            var sb = new System.Text.StringBuilder();
            // The index is forwarded as given, with no range check here, so an out-of-range index
            // reaches the wrapped provider unchanged.
            sb.Append($"int index = {index} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
            var sw = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __ret = __item0.GetPropertyName(index);
                sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __ret, sw.ElapsedMilliseconds);
                return __ret;
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                // A bare throw rethrows the same exception object with its stack trace after the
                // warning has been written.
                throw;
            }
        }
    }
}
