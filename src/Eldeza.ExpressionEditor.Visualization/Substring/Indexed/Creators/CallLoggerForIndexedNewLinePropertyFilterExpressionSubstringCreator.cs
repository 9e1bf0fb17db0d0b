/*
 * Wraps an IExpressionSubstringCreator<None, IndexedNewLinePropertyFilterExpressionSubstring> and
 * forwards Create and CreateWithError to it with the argument unchanged. Each call first writes a
 * Debug entry with the method name and argument. It then times the inner call with a Stopwatch and
 * writes a Debug entry with the result and elapsed milliseconds. If the inner call throws, it
 * writes a Warning and rethrows. The method name in the log refers to
 * IndexedNewLinePropertyFilterExpressionSubstringCreator rather than to this wrapper.
 */
using System.Text;
using Eldeza.Functional;
using Prisarix.Common.Logging;

namespace Eldeza.ExpressionEditor.Visualization.Substring.Indexed.Creators
{
    /// <summary>
    /// The debugger steps over this wrapper's code, so stepping into a call lands in the wrapped
    /// creator.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [Eldeza.Interceptors.InterceptorProxyClass]
    internal sealed class CallLoggerForIndexedNewLinePropertyFilterExpressionSubstringCreator :
        global::Eldeza.ExpressionEditor.Visualization.Substring.IExpressionSubstringCreator<global::Eldeza.Functional.None, global::Eldeza.ExpressionEditor.Visualization.Substring.Indexed.IndexedNewLinePropertyFilterExpressionSubstring>
    {
        public global::Eldeza.ExpressionEditor.Visualization.Substring.Indexed.IndexedNewLinePropertyFilterExpressionSubstring Create(global::Eldeza.Functional.None condition)
        {
            const string methodName = @"Eldeza.ExpressionEditor.Visualization.Substring.Indexed.Creators.IndexedNewLinePropertyFilterExpressionSubstringCreator.Create";
            var stringBuilder = new StringBuilder();
            // The None argument is formatted through its ToString, and the trailing space becomes
            // part of the logged text.
            stringBuilder.Append($"Eldeza.Functional.None condition = {condition} ");
            _logger.Debug(@"{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            // The timer starts after the entry log, so the time spent writing that log is not
            // counted.
            var stopWatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var @return = this.__item0.Create(condition);
                // The timer is stopped before the result log, so the elapsed time covers only the
                // inner Create call.
                stopWatch.Stop();
                // ElapsedMilliseconds is a whole number, so a call taking 0.8 ms is logged as 0.
                _logger.Debug(@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, @return, stopWatch.ElapsedMilliseconds);
                return @return;
            }
            catch (global::System.Exception exception0)
            {
                _logger.Warning(@"{MethodName} throws {@Exception}", methodName, exception0);
                // A bare throw rethrows the original exception with its stack trace, so callers
                // see the same failure as without the wrapper. No elapsed time is logged on this
                // path.
                throw;
            }
        }

        /// <summary>
        /// Same log, time and rethrow sequence as Create, but it forwards to the inner
        /// CreateWithError.
        /// </summary>
        public global::Eldeza.ExpressionEditor.Visualization.Substring.Indexed.IndexedNewLinePropertyFilterExpressionSubstring CreateWithError(global::Eldeza.Functional.None condition)
        {
            const string methodName = @"Eldeza.ExpressionEditor.Visualization.Substring.Indexed.Creators.IndexedNewLinePropertyFilterExpressionSubstringCreator.CreateWithError";
            var stringBuilder = new StringBuilder();
            stringBuilder.Append($"Eldeza.Functional.None condition = {condition} ");
            _logger.Debug(@"{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            var stopWatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var @return = this.__item0.CreateWithError(condition);
                stopWatch.Stop();
                _logger.Debug(@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, @return, stopWatch.ElapsedMilliseconds);
                return @return;
            }
            catch (global::System.Exception exception0)
            {
                _logger.Warning(@"{MethodName} throws {@Exception}", methodName, exception0);
                throw;
            }
        }

        /// <summary>
        /// Both dependencies are required; a null wrapped creator or logger is rejected before any
        /// field is set.
        /// </summary>
        internal CallLoggerForIndexedNewLinePropertyFilterExpressionSubstringCreator(global::Eldeza.ExpressionEditor.Visualization.Substring.IExpressionSubstringCreator<global::Eldeza.Functional.None, global::Eldeza.ExpressionEditor.Visualization.Substring.Indexed.IndexedNewLinePropertyFilterExpressionSubstring> @__value, global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(@__value, nameof(@__value));
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            this.__item0 = @__value;
        }

        /// <summary>
        /// The wrapped creator that does the real work; every public method delegates to it.
        /// </summary>
        private readonly global::Eldeza.ExpressionEditor.Visualization.Substring.IExpressionSubstringCreator<global::Eldeza.Functional.None, global::Eldeza.ExpressionEditor.Visualization.Substring.Indexed.IndexedNewLinePropertyFilterExpressionSubstring> __item0;

        private readonly global::Prisarix.Common.Logging.ILogger _logger;
    }
}
