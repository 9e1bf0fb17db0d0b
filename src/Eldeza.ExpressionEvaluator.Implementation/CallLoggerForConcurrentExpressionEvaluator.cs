/*
 * Adds call logging to an IConcurrentExpressionEvaluator for its three methods: TryCompile,
 * TryEvaluate and TryGetLogicalExpression. Each method builds a text of its input arguments and
 * logs it at Debug. It then times the forwarded call with a Stopwatch and logs the boolean result
 * with the elapsed milliseconds. An exception is logged at Warning and rethrown. Out values are
 * passed through to the caller but never written to the log. Construction needs a non-null inner
 * evaluator and logger.
 */
using Eldeza.Interceptors;
using Prisarix.Common.Logging;
using System.Linq.Expressions;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ExpressionEvaluator.Implementation
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentExpressionEvaluator : IConcurrentExpressionEvaluator
    {
        private readonly IConcurrentExpressionEvaluator __item0;
        private readonly ILogger _logger;

        internal CallLoggerForConcurrentExpressionEvaluator(IConcurrentExpressionEvaluator __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }

        public bool TryCompile(string expression, ExpressionEvaluationContext evaluationContext, Type targetType)
        {
            const string methodName = "Eldeza.ExpressionEvaluator.Implementation.ConcurrentExpressionEvaluator.TryCompile";
            var sb = new System.Text.StringBuilder();
            sb.Append($"string expression = {expression} ");
            sb.Append($"Eldeza.ExpressionEvaluator.ExpressionEvaluationContext evaluationContext = {evaluationContext} ");
            // Type.ToString yields the full type name, so an int target appears in the log as
            // System.Int32.
            sb.Append($"System.Type targetType = {targetType} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
            var sw = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __ret = __item0.TryCompile(expression, evaluationContext, targetType);
                sw.Stop();
                // A false result is logged at Debug just like a true one. Only thrown exceptions
                // reach Warning level.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __ret, sw.ElapsedMilliseconds);
                return __ret;
            }
            catch (Exception __ex)
            {
                // The message template marks the exception with @, which asks for structured
                // capture. The same exception object is then rethrown with its stack trace.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                throw;
            }
        }

        public bool TryEvaluate(string expression, ExpressionEvaluationContext evaluationContext, Type targetType, [MaybeNullWhen(false)]out object result)
        {
            const string methodName = "Eldeza.ExpressionEvaluator.Implementation.ConcurrentExpressionEvaluator.TryEvaluate";
            var sb = new System.Text.StringBuilder();
            sb.Append($"string expression = {expression} ");
            sb.Append($"Eldeza.ExpressionEvaluator.ExpressionEvaluationContext evaluationContext = {evaluationContext} ");
            sb.Append($"System.Type targetType = {targetType} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
            var sw = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The result comes back from the inner evaluator through the out parameter and is
                // returned without being logged. Only the success flag and the timing are written.
                var __ret = __item0.TryEvaluate(expression, evaluationContext, targetType, out result);
                sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __ret, sw.ElapsedMilliseconds);
                return __ret;
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                throw;
            }
        }

        public bool TryGetLogicalExpression(string expression, [MaybeNullWhen(false)]out ILogicalExpression logicalExpression)
        {
            const string methodName = "Eldeza.ExpressionEvaluator.Implementation.ConcurrentExpressionEvaluator.TryGetLogicalExpression";
            var sb = new System.Text.StringBuilder();
            // Only the expression text is logged here, because this method takes no context and no
            // target type.
            sb.Append($"string expression = {expression} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
            var sw = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __ret = __item0.TryGetLogicalExpression(expression, out logicalExpression);
                sw.Stop();
                // ElapsedMilliseconds is a whole number, so a call that takes less than one
                // millisecond is logged as 0.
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
