/*
 * Wraps another creator that turns a NamedEditorPropertyFilterCondition into an editor condition
 * substring, and passes each call straight through. Create and CreateWithError both write a debug
 * entry with the method name and the condition's ToString text, then call the matching inner
 * method inside a try block. On success they stop a stopwatch and log the result with the elapsed
 * milliseconds; on an exception they log a warning and rethrow it. The only state is the inner
 * creator and the logger, both supplied and null-checked at construction.
 */
namespace Eldeza.ExpressionEditor.Visualization.Substring {
    using System;
    using System.Diagnostics;
    using System.Text;
    using Eldeza.ExpressionEditor.Visualization;
    using Eldeza.Interceptors;
    using Prisarix.Common.Guard;
    using Prisarix.Common.Logging;

    /// <summary>
    /// DebuggerStepThrough lets a debugger pass through these members into the wrapped creator
    /// instead of stopping in the logging code.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [InterceptorProxyClass()]
    internal sealed class CallLoggerForEditorPropertyFilterConditionSubstringCreator : Eldeza.ExpressionEditor.Visualization.Substring.IExpressionSubstringCreator<Eldeza.ExpressionEditor.Visualization.NamedEditorPropertyFilterCondition, Eldeza.ExpressionEditor.Visualization.Substring.EditorPropertyFilterConditionSubstring> {
        /// <summary>
        /// The inner creator; every public method delegates to it and returns its result unchanged.
        /// </summary>
        private readonly Eldeza.ExpressionEditor.Visualization.Substring.IExpressionSubstringCreator<Eldeza.ExpressionEditor.Visualization.NamedEditorPropertyFilterCondition, Eldeza.ExpressionEditor.Visualization.Substring.EditorPropertyFilterConditionSubstring> __item0;
        /// <summary>
        /// Shared by both methods for entry, result and failure messages.
        /// </summary>
        private readonly ILogger _logger;

        internal CallLoggerForEditorPropertyFilterConditionSubstringCreator(Eldeza.ExpressionEditor.Visualization.Substring.IExpressionSubstringCreator<Eldeza.ExpressionEditor.Visualization.NamedEditorPropertyFilterCondition, Eldeza.ExpressionEditor.Visualization.Substring.EditorPropertyFilterConditionSubstring> __value, ILogger logger) {
            // A null inner creator or logger is rejected here, before any assignment.
            Guard.ThrowIf.Argument.IsNull(__value);
            Guard.ThrowIf.Argument.IsNull(logger);
            _logger = logger;
            this.__item0 = __value;
        }

        public Eldeza.ExpressionEditor.Visualization.Substring.EditorPropertyFilterConditionSubstring Create(Eldeza.ExpressionEditor.Visualization.NamedEditorPropertyFilterCondition condition) {
            // This constant names the wrapped type's method, not this proxy, and is what appears
            // in every log entry for this call.
            string methodName = "Eldeza.ExpressionEditor.Visualization.Substring.EditorPropertyFilterConditionSubstringCreator.Create";
            System.Text.StringBuilder __paramStringBuilder = new System.Text.StringBuilder();
            // The condition is rendered through its ToString; a null condition interpolates as an
            // empty value, and the call is still forwarded.
            __paramStringBuilder.Append($"Eldeza.ExpressionEditor.Visualization.NamedEditorPropertyFilterCondition condition = {condition} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, __paramStringBuilder.ToString());
            // Timing begins only once the entry message is logged, so logging cost is excluded
            // from the reported milliseconds.
            System.Diagnostics.Stopwatch __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try {
                Eldeza.ExpressionEditor.Visualization.Substring.EditorPropertyFilterConditionSubstring __returnValue = this.__item0.Create(condition);
                __stopwatch.Stop();
                // The stopwatch is stopped before this log, so the figure excludes the time taken
                // to write the message.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (Exception __ex) {
                // The warning carries the exception object so the logger can record its details;
                // no duration is logged on this path.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                // Rethrowing with a bare throw keeps the original stack trace intact.
                throw;
            }
        }

        public Eldeza.ExpressionEditor.Visualization.Substring.EditorPropertyFilterConditionSubstring CreateWithError(Eldeza.ExpressionEditor.Visualization.NamedEditorPropertyFilterCondition condition) {
            // Mirrors Create step for step, differing only in the logged name and in calling the
            // inner CreateWithError.
            string methodName = "Eldeza.ExpressionEditor.Visualization.Substring.EditorPropertyFilterConditionSubstringCreator.CreateWithError";
            System.Text.StringBuilder __paramStringBuilder = new System.Text.StringBuilder();
            __paramStringBuilder.Append($"Eldeza.ExpressionEditor.Visualization.NamedEditorPropertyFilterCondition condition = {condition} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, __paramStringBuilder.ToString());
            System.Diagnostics.Stopwatch __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try {
                Eldeza.ExpressionEditor.Visualization.Substring.EditorPropertyFilterConditionSubstring __returnValue = this.__item0.CreateWithError(condition);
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
