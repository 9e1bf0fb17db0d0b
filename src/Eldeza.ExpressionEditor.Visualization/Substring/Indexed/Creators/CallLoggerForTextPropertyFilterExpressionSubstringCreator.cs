/*
 * Wraps an IExpressionSubstringCreator<string, IndexedTextPropertyFilterExpressionSubstring> and
 * passes every call through unchanged. Create and CreateWithError each log a Debug entry with the
 * method name and argument, then time the inner call with a Stopwatch. They log the result and
 * elapsed milliseconds at Debug level. If the inner call throws, they log a Warning and rethrow
 * the same exception.
 */
using System.Text;
using Prisarix.Common.Logging;

namespace Eldeza.ExpressionEditor.Visualization.Substring.Indexed.Creators
{
    /// <summary>
    /// The debugger steps over this wrapper's code, so stepping lands in the wrapped creator.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [Eldeza.Interceptors.InterceptorProxyClass]
    internal sealed class CallLoggerForTextPropertyFilterExpressionSubstringCreator :
        global::Eldeza.ExpressionEditor.Visualization.Substring.IExpressionSubstringCreator<string, global::Eldeza.ExpressionEditor.Visualization.Substring.Indexed.IndexedTextPropertyFilterExpressionSubstring>
    {
        public global::Eldeza.ExpressionEditor.Visualization.Substring.Indexed.IndexedTextPropertyFilterExpressionSubstring Create(string condition)
        {
            const string methodName = @"Eldeza.ExpressionEditor.Visualization.Substring.Indexed.Creators.TextPropertyFilterExpressionSubstringCreator.Create";
            var stringBuilder = new StringBuilder();
            // The condition text is written into the log in full. A null condition interpolates as
            // empty text and is still passed on to the inner creator.
            stringBuilder.Append($"string condition = {condition} ");
            _logger.Debug(@"{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            // Timing starts after the entry log, so only the inner call and nothing from logging
            // is measured.
            var stopWatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var @return = this.__item0.Create(condition);
                stopWatch.Stop();
                // ElapsedMilliseconds truncates to whole milliseconds, so a call taking 1.9 ms
                // logs as 1.
                _logger.Debug(@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, @return, stopWatch.ElapsedMilliseconds);
                return @return;
            }
            catch (global::System.Exception exception0)
            {
                _logger.Warning(@"{MethodName} throws {@Exception}", methodName, exception0);
                // A bare throw keeps the original stack trace, so the wrapper does not change what
                // callers catch.
                throw;
            }
        }

        /// <summary>
        /// Mirrors Create step for step but forwards to the inner CreateWithError.
        /// </summary>
        public global::Eldeza.ExpressionEditor.Visualization.Substring.Indexed.IndexedTextPropertyFilterExpressionSubstring CreateWithError(string condition)
        {
            const string methodName = @"Eldeza.ExpressionEditor.Visualization.Substring.Indexed.Creators.TextPropertyFilterExpressionSubstringCreator.CreateWithError";
            var stringBuilder = new StringBuilder();
            stringBuilder.Append($"string condition = {condition} ");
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
        /// Both the wrapped creator and the logger must be non-null, or construction fails.
        /// </summary>
        internal CallLoggerForTextPropertyFilterExpressionSubstringCreator(global::Eldeza.ExpressionEditor.Visualization.Substring.IExpressionSubstringCreator<string, global::Eldeza.ExpressionEditor.Visualization.Substring.Indexed.IndexedTextPropertyFilterExpressionSubstring> @__value, global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(@__value, nameof(@__value));
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            this.__item0 = @__value;
        }

        /// <summary>
        /// The wrapped creator that produces the actual substrings.
        /// </summary>
        private readonly global::Eldeza.ExpressionEditor.Visualization.Substring.IExpressionSubstringCreator<string, global::Eldeza.ExpressionEditor.Visualization.Substring.Indexed.IndexedTextPropertyFilterExpressionSubstring> __item0;

        private readonly global::Prisarix.Common.Logging.ILogger _logger;
    }
}
