/*
 * Adds debug logging and timing around calls to an object that implements the indexed property
 * filter splitter, without changing what those calls return or throw. The constructor stores the
 * target under two interface types along with a logger. All three fields are readonly, so each
 * wrapper stays bound to one target. ExpressionToSubstrings logs its argument and forwards the
 * call through the generic splitter view. It then logs either the result with the elapsed
 * milliseconds, or the exception, which it rethrows.
 */
namespace Eldeza.ExpressionEditor.Visualization.Substring {
    using System;
    using System.Diagnostics;
    using System.Text;
    using System.Collections.Generic;
    using Eldeza.ModelsRepository.DataProvider;
    using Eldeza.Interceptors;
    using Prisarix.Common.Guard;
    using Prisarix.Common.Logging;

    /// <summary>
    /// Logging wrapper for the indexed splitter. It keeps the wrapped object as two interface
    /// views.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [InterceptorProxyClass()]
    internal sealed class CallLoggerForIndexedPropertyFilterSubstringSplitter : Eldeza.ExpressionEditor.Visualization.Substring.IIndexedPropertyFilterSubstringSplitter {
        private readonly Eldeza.ExpressionEditor.Visualization.Substring.IIndexedPropertyFilterSubstringSplitter __item1;
        /// <summary>
        /// Typed as the generic splitter interface; ExpressionToSubstrings forwards its call
        /// through this view.
        /// </summary>
        private readonly Eldeza.ExpressionEditor.Visualization.Substring.IExpressionToSubstringSplitter<Eldeza.ModelsRepository.DataProvider.IFilterExpression<Eldeza.ModelsRepository.DataProvider.PropertyFilterCondition>, Eldeza.ExpressionEditor.Visualization.Substring.IExpressionSubstring<Eldeza.ExpressionEditor.Visualization.PropertyFilterExpressionReferenceBuilder<int>>> __item0;
        private readonly ILogger _logger;

        /// <summary>
        /// Takes an object and casts it to both interfaces. An object that lacks either interface
        /// fails here with an InvalidCastException.
        /// </summary>
        internal CallLoggerForIndexedPropertyFilterSubstringSplitter(object __value, ILogger logger) {
            // Both arguments are checked before any field is assigned. Without this check a null
            // target would pass both casts, because casting null does not throw.
            Guard.ThrowIf.Argument.IsNull(__value);
            Guard.ThrowIf.Argument.IsNull(logger);
            _logger = logger;
            // This cast runs first, so an object that lacks both interfaces fails here.
            this.__item0 = (Eldeza.ExpressionEditor.Visualization.Substring.IExpressionToSubstringSplitter<Eldeza.ModelsRepository.DataProvider.IFilterExpression<Eldeza.ModelsRepository.DataProvider.PropertyFilterCondition>, Eldeza.ExpressionEditor.Visualization.Substring.IExpressionSubstring<Eldeza.ExpressionEditor.Visualization.PropertyFilterExpressionReferenceBuilder<int>>>)__value;
            this.__item1 = (Eldeza.ExpressionEditor.Visualization.Substring.IIndexedPropertyFilterSubstringSplitter)__value;
        }

        public System.Collections.Generic.IEnumerable<Eldeza.ExpressionEditor.Visualization.Substring.IExpressionSubstring<Eldeza.ExpressionEditor.Visualization.PropertyFilterExpressionReferenceBuilder<int>>> ExpressionToSubstrings(Eldeza.ModelsRepository.DataProvider.IFilterExpression<Eldeza.ModelsRepository.DataProvider.PropertyFilterCondition> expression) {
            // The name is a fixed string rather than being read from the runtime type, so every
            // logged call carries it whatever object is wrapped.
            string methodName = "Eldeza.ExpressionEditor.Visualization.Substring.IndexedPropertyFilterSubstringSplitter.ExpressionToSubstrings";
            System.Text.StringBuilder __paramStringBuilder = new System.Text.StringBuilder();
            // Interpolation formats the argument with its ToString, so the log shows only what
            // that method prints.
            __paramStringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.IFilterExpression<Eldeza.ModelsRepository.DataProvider.PropertyFilterCondition> expression = {expression} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, __paramStringBuilder.ToString());
            // The stopwatch starts after the entry log, so building and writing that message are
            // left out of the measured time.
            System.Diagnostics.Stopwatch __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try {
                // The result may be lazy. The time measured then covers only the creation of the
                // sequence, and exceptions raised during enumeration are not logged here.
                System.Collections.Generic.IEnumerable<Eldeza.ExpressionEditor.Visualization.Substring.IExpressionSubstring<Eldeza.ExpressionEditor.Visualization.PropertyFilterExpressionReferenceBuilder<int>>> __returnValue = this.__item0.ExpressionToSubstrings(expression);
                __stopwatch.Stop();
                // Logs the sequence object itself, not its items.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (Exception __ex) {
                // This path logs no elapsed time.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                // A bare throw rethrows the same exception with its original stack trace, so
                // callers see the failure as if the wrapper were absent.
                throw;
            }
        }
    }
}
