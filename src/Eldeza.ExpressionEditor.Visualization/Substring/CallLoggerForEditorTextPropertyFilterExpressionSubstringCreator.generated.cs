/*
 * Wraps a creator that builds editor text substrings from strings and forwards each call to it,
 * logging around the call. Each method logs its name and the input string at debug level, measures
 * the inner call, and logs the result and elapsed milliseconds. An exception from the inner
 * creator is logged as a warning and rethrown unchanged. The wrapped creator and the logger are
 * stored once at construction and used by both methods.
 */
namespace Eldeza.ExpressionEditor.Visualization.Substring {
    using System;
    using System.Diagnostics;
    using System.Text;
    using Eldeza.Interceptors;
    using Prisarix.Common.Guard;
    using Prisarix.Common.Logging;

    /// <summary>
    /// With DebuggerStepThrough the debugger does not stop inside this proxy when stepping, but
    /// continues into the wrapped creator.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [InterceptorProxyClass()]
    internal sealed class CallLoggerForEditorTextPropertyFilterExpressionSubstringCreator : Eldeza.ExpressionEditor.Visualization.Substring.IExpressionSubstringCreator<string, Eldeza.ExpressionEditor.Visualization.Substring.EditorTextPropertyFilterExpressionSubstring> {
        /// <summary>
        /// The creator that does the actual work; this proxy never changes its input or output.
        /// </summary>
        private readonly Eldeza.ExpressionEditor.Visualization.Substring.IExpressionSubstringCreator<string, Eldeza.ExpressionEditor.Visualization.Substring.EditorTextPropertyFilterExpressionSubstring> __item0;
        private readonly ILogger _logger;

        internal CallLoggerForEditorTextPropertyFilterExpressionSubstringCreator(Eldeza.ExpressionEditor.Visualization.Substring.IExpressionSubstringCreator<string, Eldeza.ExpressionEditor.Visualization.Substring.EditorTextPropertyFilterExpressionSubstring> __value, ILogger logger) {
            // Guards run first, so passing null for either argument throws before any field is
            // set.
            Guard.ThrowIf.Argument.IsNull(__value);
            Guard.ThrowIf.Argument.IsNull(logger);
            _logger = logger;
            this.__item0 = __value;
        }

        public Eldeza.ExpressionEditor.Visualization.Substring.EditorTextPropertyFilterExpressionSubstring Create(string condition) {
            // A fixed name for the wrapped creator's method, used unchanged in every log message
            // for this call.
            string methodName = "Eldeza.ExpressionEditor.Visualization.Substring.EditorTextPropertyFilterExpressionSubstringCreator.Create";
            System.Text.StringBuilder __paramStringBuilder = new System.Text.StringBuilder();
            // A null string interpolates as empty here, giving "string condition =  " in the log;
            // the null is still passed on to the inner creator.
            __paramStringBuilder.Append($"string condition = {condition} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, __paramStringBuilder.ToString());
            // Timing starts after the entry log so that only the inner call is measured.
            System.Diagnostics.Stopwatch __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try {
                Eldeza.ExpressionEditor.Visualization.Substring.EditorTextPropertyFilterExpressionSubstring __returnValue = this.__item0.Create(condition);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (Exception __ex) {
                // On failure the elapsed time is not reported; the exception is logged as a
                // structured value and then rethrown.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                // A bare throw preserves the inner creator's stack trace.
                throw;
            }
        }

        public Eldeza.ExpressionEditor.Visualization.Substring.EditorTextPropertyFilterExpressionSubstring CreateWithError(string condition) {
            // Follows the same steps as Create but delegates to the inner CreateWithError.
            string methodName = "Eldeza.ExpressionEditor.Visualization.Substring.EditorTextPropertyFilterExpressionSubstringCreator.CreateWithError";
            System.Text.StringBuilder __paramStringBuilder = new System.Text.StringBuilder();
            __paramStringBuilder.Append($"string condition = {condition} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, __paramStringBuilder.ToString());
            System.Diagnostics.Stopwatch __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try {
                Eldeza.ExpressionEditor.Visualization.Substring.EditorTextPropertyFilterExpressionSubstring __returnValue = this.__item0.CreateWithError(condition);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (Exception __ex) {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                throw;
            }
        }
    }
}
