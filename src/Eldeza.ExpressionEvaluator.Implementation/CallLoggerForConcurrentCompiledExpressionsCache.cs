/*
 * Wraps an IConcurrentCompiledExpressionsCache so that each call is logged. The arguments are
 * logged at Debug before the call is forwarded. On success, the result and the elapsed
 * milliseconds are logged at Debug. On failure, the exception is logged at Warning and rethrown
 * unchanged. The constructor rejects a null inner cache or logger. Both methods pass their
 * arguments, including the out parameter, straight to the wrapped instance. DebuggerStepThrough
 * makes a debugger step over these bodies.
 */
using Eldeza.Interceptors;
using Prisarix.Common.Logging;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ExpressionEvaluator.Implementation
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentCompiledExpressionsCache : IConcurrentCompiledExpressionsCache
    {
        private readonly IConcurrentCompiledExpressionsCache __item0;
        private readonly ILogger _logger;

        internal CallLoggerForConcurrentCompiledExpressionsCache(IConcurrentCompiledExpressionsCache __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }

        public ICompiledExpression GetOrCompile(string expression, DependentTypes dependentTypes, Func<ICompiledExpression> compile)
        {
            // The logged name is fixed text naming the wrapped implementation. It is not read from
            // the instance, so it stays the same whatever object was passed in.
            const string methodName = "Eldeza.ExpressionEvaluator.Implementation.ConcurrentCompiledExpressionsCache.GetOrCompile";
            var sb = new System.Text.StringBuilder();
            sb.Append($"string expression = {expression} ");
            sb.Append($"Eldeza.ExpressionEvaluator.Implementation.DependentTypes dependentTypes = {dependentTypes} ");
            // The delegate goes through string interpolation, so only its ToString text is logged.
            // It is never invoked here.
            sb.Append($"System.Func<Eldeza.ExpressionEvaluator.Implementation.ICompiledExpression> compile = {compile} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
            var sw = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __ret = __item0.GetOrCompile(expression, dependentTypes, compile);
                sw.Stop();
                // The timing covers only the inner call. When an exception is thrown, no elapsed
                // time is logged.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __ret, sw.ElapsedMilliseconds);
                return __ret;
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                // A bare throw keeps the original stack trace, so callers see the inner exception
                // rather than one raised here.
                throw;
            }
        }

        public bool TryGetCompiledExpression(string expression, DependentTypes dependentTypes, [MaybeNullWhen(false)]out ICompiledExpression compiledExpression)
        {
            const string methodName = "Eldeza.ExpressionEvaluator.Implementation.ConcurrentCompiledExpressionsCache.TryGetCompiledExpression";
            var sb = new System.Text.StringBuilder();
            sb.Append($"string expression = {expression} ");
            sb.Append($"Eldeza.ExpressionEvaluator.Implementation.DependentTypes dependentTypes = {dependentTypes} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
            var sw = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __ret = __item0.TryGetCompiledExpression(expression, dependentTypes, out compiledExpression);
                sw.Stop();
                // Only the boolean is logged. The compiled expression written to the out parameter
                // reaches the caller but is not recorded.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __ret, sw.ElapsedMilliseconds);
                return __ret;
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                throw;
            }
        }
    }
}
