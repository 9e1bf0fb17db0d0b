/*
 * Wraps another creator of IndexedPropertyFilterConditionSubstring values from
 * IndexedPropertyFilterConditionDescription arguments and logs around each call without changing
 * what flows through. Create and CreateWithError follow the same sequence: format the argument,
 * log the call, start a stopwatch, call the same-named method on the stored inner creator, stop
 * the watch, log the result with its elapsed time and return it. When the inner call throws, the
 * result entry is never written; a warning is logged and the exception propagates. The inner
 * creator and logger are fixed at construction and shared by both methods.
 */
using System.Text;
using Prisarix.Common.Logging;

namespace Eldeza.ExpressionEditor.Visualization.Substring.Indexed.Creators
{
    /// <summary>
    /// This wrapper logs each call to the condition creator with its argument, result and timing,
    /// and changes no value.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [Eldeza.Interceptors.InterceptorProxyClass]
    internal sealed class CallLoggerForIndexedPropertyFilterConditionSubstringCreator :
        global::Eldeza.ExpressionEditor.Visualization.Substring.IExpressionSubstringCreator<global::Eldeza.ExpressionEditor.Visualization.Substring.Indexed.Creators.IndexedPropertyFilterConditionDescription, global::Eldeza.ExpressionEditor.Visualization.Substring.Indexed.IndexedPropertyFilterConditionSubstring>
    {
        public global::Eldeza.ExpressionEditor.Visualization.Substring.Indexed.IndexedPropertyFilterConditionSubstring Create(global::Eldeza.ExpressionEditor.Visualization.Substring.Indexed.Creators.IndexedPropertyFilterConditionDescription condition)
        {
            // The logged name is this fixed constant and is not taken from the inner instance, so
            // the log shows this name whatever implementation is wrapped.
            const string methodName = @"Eldeza.ExpressionEditor.Visualization.Substring.Indexed.Creators.IndexedPropertyFilterConditionSubstringCreator.Create";
            var stringBuilder = new StringBuilder();
            // The description is logged through its own string form, so what the log shows depends
            // on how that type formats itself.
            stringBuilder.Append($"Eldeza.ExpressionEditor.Visualization.Substring.Indexed.Creators.IndexedPropertyFilterConditionDescription condition = {condition} ");
            // The argument text goes into the single {Arguments} placeholder as one preformatted
            // string, while the method name fills {MethodName}.
            _logger.Debug(@"{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            // Timing starts only after the call entry is written, so logging time is not counted.
            var stopWatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var @return = this.__item0.Create(condition);
                // Stopping before the result is logged keeps the elapsed value to the inner call
                // alone.
                stopWatch.Stop();
                // ElapsedMilliseconds is a whole number, so a call taking 0.4 ms is reported as 0
                // ms and one taking 2.9 ms as 2 ms.
                _logger.Debug(@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, @return, stopWatch.ElapsedMilliseconds);
                // The inner creator's result is returned as the same object, with no copy or
                // check.
                return @return;
            }
            catch (global::System.Exception exception0)
            {
                // The exception is logged with a destructuring placeholder and then rethrown
                // unchanged.
                _logger.Warning(@"{MethodName} throws {@Exception}", methodName, exception0);
                // A bare throw keeps the original exception object and its stack trace for the
                // caller.
                throw;
            }
        }

        /// <summary>
        /// This mirrors Create, but logs under the CreateWithError name and forwards to the wrapped
        /// CreateWithError.
        /// </summary>
        public global::Eldeza.ExpressionEditor.Visualization.Substring.Indexed.IndexedPropertyFilterConditionSubstring CreateWithError(global::Eldeza.ExpressionEditor.Visualization.Substring.Indexed.Creators.IndexedPropertyFilterConditionDescription condition)
        {
            const string methodName = @"Eldeza.ExpressionEditor.Visualization.Substring.Indexed.Creators.IndexedPropertyFilterConditionSubstringCreator.CreateWithError";
            var stringBuilder = new StringBuilder();
            stringBuilder.Append($"Eldeza.ExpressionEditor.Visualization.Substring.Indexed.Creators.IndexedPropertyFilterConditionDescription condition = {condition} ");
            _logger.Debug(@"{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            var stopWatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // This must call the inner CreateWithError, not Create, or the logged name would
                // describe a different call from the one made.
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

        internal CallLoggerForIndexedPropertyFilterConditionSubstringCreator(global::Eldeza.ExpressionEditor.Visualization.Substring.IExpressionSubstringCreator<global::Eldeza.ExpressionEditor.Visualization.Substring.Indexed.Creators.IndexedPropertyFilterConditionDescription, global::Eldeza.ExpressionEditor.Visualization.Substring.Indexed.IndexedPropertyFilterConditionSubstring> @__value, global::Prisarix.Common.Logging.ILogger logger)
        {
            // A null inner creator or a null logger fails here instead of on the first call.
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(@__value, nameof(@__value));
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            this.__item0 = @__value;
        }

        /// <summary>
        /// Every call from both methods is forwarded to this creator, and being readonly it cannot
        /// be swapped after construction.
        /// </summary>
        private readonly global::Eldeza.ExpressionEditor.Visualization.Substring.IExpressionSubstringCreator<global::Eldeza.ExpressionEditor.Visualization.Substring.Indexed.Creators.IndexedPropertyFilterConditionDescription, global::Eldeza.ExpressionEditor.Visualization.Substring.Indexed.IndexedPropertyFilterConditionSubstring> __item0;

        private readonly global::Prisarix.Common.Logging.ILogger _logger;
    }
}
