/*
 * Wraps an IExpressionParagraphConverter over indirect formula substrings and adds call logging
 * without changing results. One method turns WPF paragraphs into a list of formula substrings and
 * reports through an out flag. The other turns expression substrings into WPF inline elements.
 * Each method logs its name and arguments at debug level, then times the single forwarded call. It
 * then logs the result with the elapsed milliseconds, or logs the exception at warning level and
 * rethrows it. Both methods use the wrapped converter and logger set in the constructor.
 */
using System.Text;
using Eldeza.ExpressionEditor.Visualization;
using Eldeza.ExpressionEditor.Visualization.Substring;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Documents;
using Prisarix.Common.Guard;

namespace Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing
{
    [System.Diagnostics.DebuggerStepThrough]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
    internal sealed class CallLoggerForIndirectFormulaExpressionParagraphConverter : global::Eldeza.ExpressionEditor.Visualization.IExpressionParagraphConverter<global::Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing.IIndirectFormulaSubstring>
    {
        /// <summary>
        /// The converter every call is forwarded to, fixed at construction after a null check.
        /// </summary>
        private readonly global::Eldeza.ExpressionEditor.Visualization.IExpressionParagraphConverter<global::Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing.IIndirectFormulaSubstring> __item0;
        private readonly Prisarix.Common.Logging.ILogger _logger;
        internal CallLoggerForIndirectFormulaExpressionParagraphConverter(global::Eldeza.ExpressionEditor.Visualization.IExpressionParagraphConverter<global::Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing.IIndirectFormulaSubstring> __value, Prisarix.Common.Logging.ILogger logger)
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull<global::Eldeza.ExpressionEditor.Visualization.IExpressionParagraphConverter<global::Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing.IIndirectFormulaSubstring>>(__value, "__value");
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull<Prisarix.Common.Logging.ILogger>(logger, "logger");
            this._logger = logger;
            __item0 = __value;
        }
        public global::Prisarix.Collections.WriteProtected.Constant.List.ConstantList<global::Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing.IIndirectFormulaSubstring> SplitParagraphsToExpressionSubstrings(global::Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<System.Windows.Documents.Paragraph> paragraphs, out System.Boolean anyInvalidSubstringIsMet)
        {
            string methodName = "Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing.IndirectFormulaExpressionParagraphConverter.SplitParagraphsToExpressionSubstrings";
            StringBuilder argumentsStringBuilder = new System.Text.StringBuilder();
            // The paragraph list is not interpolated. A fixed placeholder text is logged in its
            // place, so the log never shows which paragraphs were passed.
            argumentsStringBuilder.Append($"Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<System.Windows.Documents.Paragraph> paragraphs = RefLike type without ToString() method ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsStringBuilder.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The wrapped converter fills the out flag, and it is passed straight back to the
                // caller. Neither log entry includes it, so the logs cannot show whether an
                // invalid substring was met.
                global::Prisarix.Collections.WriteProtected.Constant.List.ConstantList<global::Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing.IIndirectFormulaSubstring> ____returnValue = __item0.SplitParagraphsToExpressionSubstrings(paragraphs, out anyInvalidSubstringIsMet);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, ____returnValue, stopwatch.ElapsedMilliseconds);
                return ____returnValue;
            }
            catch (System.Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// The parameter uses the general IExpressionSubstring type, not IIndirectFormulaSubstring,
        /// because the signature must match the implemented interface. The returned WPF inlines are
        /// whatever the wrapped converter builds.
        /// </summary>
        public global::Prisarix.Collections.WriteProtected.Constant.List.ConstantList<System.Windows.Documents.Inline> ExpressionToInlines(System.Collections.Generic.IEnumerable<global::Eldeza.ExpressionEditor.Visualization.Substring.IExpressionSubstring> expressionSubstrings)
        {
            string methodName = "Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing.IndirectFormulaExpressionParagraphConverter.ExpressionToInlines";
            StringBuilder argumentsStringBuilder = new System.Text.StringBuilder();
            argumentsStringBuilder.Append($"System.Collections.Generic.IEnumerable<Eldeza.ExpressionEditor.Visualization.Substring.IExpressionSubstring> expressionSubstrings = {expressionSubstrings} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsStringBuilder.ToString());
            // Only the forwarded call is timed. Building the argument text and writing the entry
            // log happen before the stopwatch starts.
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                global::Prisarix.Collections.WriteProtected.Constant.List.ConstantList<System.Windows.Documents.Inline> ____returnValue = __item0.ExpressionToInlines(expressionSubstrings);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, ____returnValue, stopwatch.ElapsedMilliseconds);
                return ____returnValue;
            }
            catch (System.Exception exception)
            {
                // The exception is logged with its method name and then rethrown unchanged. The
                // stopwatch is left running and its value is not reported on this path.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
}
