/*
 * Wraps another creator of editor new-line substrings and forwards each Create and CreateWithError
 * call to it unchanged, adding logging around the call. Each method logs its name and argument at
 * debug level, times the inner call with a stopwatch, then logs the returned value and elapsed
 * milliseconds. If the inner call throws, the exception is logged at warning level and rethrown.
 * The inner creator and the logger are fixed in the constructor and shared by both methods.
 */
namespace Eldeza.ExpressionEditor.Visualization.Substring {
    using System;
    using System.Diagnostics;
    using System.Text;
    using Eldeza.Functional;
    using Eldeza.Interceptors;
    using Prisarix.Common.Guard;
    using Prisarix.Common.Logging;

    /// <summary>
    /// DebuggerStepThrough makes the debugger step through this proxy, so stepping into a call
    /// stops in the wrapped creator's code rather than here.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [InterceptorProxyClass()]
    internal sealed class CallLoggerForEditorNewLinePropertyFilterExpressionSubstringCreator : Eldeza.ExpressionEditor.Visualization.Substring.IExpressionSubstringCreator<Eldeza.Functional.None, Eldeza.ExpressionEditor.Visualization.Substring.EditorNewLinePropertyFilterExpressionSubstring> {
        /// <summary>
        /// The wrapped creator that receives every call; it is set once in the constructor and is
        /// never null afterwards.
        /// </summary>
        private readonly Eldeza.ExpressionEditor.Visualization.Substring.IExpressionSubstringCreator<Eldeza.Functional.None, Eldeza.ExpressionEditor.Visualization.Substring.EditorNewLinePropertyFilterExpressionSubstring> __item0;
        private readonly ILogger _logger;

        internal CallLoggerForEditorNewLinePropertyFilterExpressionSubstringCreator(Eldeza.ExpressionEditor.Visualization.Substring.IExpressionSubstringCreator<Eldeza.Functional.None, Eldeza.ExpressionEditor.Visualization.Substring.EditorNewLinePropertyFilterExpressionSubstring> __value, ILogger logger) {
            // Both guards run before either field is assigned, so a null argument throws before
            // the proxy is initialised.
            Guard.ThrowIf.Argument.IsNull(__value);
            Guard.ThrowIf.Argument.IsNull(logger);
            _logger = logger;
            this.__item0 = __value;
        }

        public Eldeza.ExpressionEditor.Visualization.Substring.EditorNewLinePropertyFilterExpressionSubstring Create(Eldeza.Functional.None condition) {
            // The logged name is this fixed string rather than the inner instance's runtime type,
            // so it stays the same whatever implementation is wrapped.
            string methodName = "Eldeza.ExpressionEditor.Visualization.Substring.EditorNewLinePropertyFilterExpressionSubstringCreator.Create";
            System.Text.StringBuilder __paramStringBuilder = new System.Text.StringBuilder();
            // Interpolation calls ToString on the None value; the trailing space is part of the
            // logged argument text.
            __paramStringBuilder.Append($"Eldeza.Functional.None condition = {condition} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, __paramStringBuilder.ToString());
            // The stopwatch starts after the entry log is written, so the reported time covers
            // only the inner call.
            System.Diagnostics.Stopwatch __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try {
                Eldeza.ExpressionEditor.Visualization.Substring.EditorNewLinePropertyFilterExpressionSubstring __returnValue = this.__item0.Create(condition);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (Exception __ex) {
                // On failure no elapsed time is logged; the exception is passed as a structured
                // value through the @ marker.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                // A bare throw rethrows the same exception with its original stack trace, so
                // callers see the inner creator's failure.
                throw;
            }
        }

        /// <summary>
        /// Same sequence as Create, but it forwards to the inner CreateWithError and logs under its
        /// own fixed name.
        /// </summary>
        public Eldeza.ExpressionEditor.Visualization.Substring.EditorNewLinePropertyFilterExpressionSubstring CreateWithError(Eldeza.Functional.None condition) {
            string methodName = "Eldeza.ExpressionEditor.Visualization.Substring.EditorNewLinePropertyFilterExpressionSubstringCreator.CreateWithError";
            System.Text.StringBuilder __paramStringBuilder = new System.Text.StringBuilder();
            __paramStringBuilder.Append($"Eldeza.Functional.None condition = {condition} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, __paramStringBuilder.ToString());
            System.Diagnostics.Stopwatch __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try {
                Eldeza.ExpressionEditor.Visualization.Substring.EditorNewLinePropertyFilterExpressionSubstring __returnValue = this.__item0.CreateWithError(condition);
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
