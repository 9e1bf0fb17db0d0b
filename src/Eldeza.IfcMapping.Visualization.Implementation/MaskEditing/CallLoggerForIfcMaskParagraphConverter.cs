/*
 * Wraps another paragraph converter and logs every call to it without changing what it returns.
 * Both methods follow the same sequence: they describe the arguments at Debug level, start a
 * stopwatch, and delegate to the wrapped instance. On success they log the result and the elapsed
 * milliseconds at Debug level; on an exception they log it at Warning level and rethrow it
 * unchanged. The wrapped converter and the logger are fixed in the constructor and shared by both
 * methods. The logged method names are constant strings that name IfcMaskParagraphConverter,
 * whatever instance is actually wrapped.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Windows.Documents;
using Eldeza.ExpressionEditor.Visualization;
using Eldeza.ExpressionEditor.Visualization.Substring;
using Eldeza.Interceptors;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;


namespace Eldeza.IfcMapping.Visualization.Implementation.MaskEditing;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForIfcMaskParagraphConverter: IExpressionParagraphConverter<IIfcMaskSubstring> {
    /// <summary>
    /// Both arguments are required, and a null in either throws through the guard before any field
    /// is assigned.
    /// </summary>
    internal CallLoggerForIfcMaskParagraphConverter(IExpressionParagraphConverter<IIfcMaskSubstring> __value, ILogger logger) {
            ThrowIf.Argument.IsNull(__value, nameof(__value));
            ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;
            __item0 = __value;
        }
    public ConstantList<IIfcMaskSubstring> SplitParagraphsToExpressionSubstrings(ReadOnlyList<Paragraph> paragraphs, out bool anyInvalidSubstringIsMet) {
            const string __methodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.IfcMaskParagraphConverter.SplitParagraphsToExpressionSubstrings";
            var __sb = new StringBuilder();
            // The paragraphs are not formatted. The log records this fixed description instead of
            // their contents.
            __sb.Append("Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<System.Windows.Documents.Paragraph> paragraphs = RefLike type without ToString() method ");


            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
            var stopwatch = Stopwatch.StartNew();
            try {
                // The wrapped call assigns the out flag. If it throws, the catch rethrows, so the
                // caller never receives a flag value.
                var __result = __item0.SplitParagraphsToExpressionSubstrings(paragraphs, out anyInvalidSubstringIsMet);

                // The stopwatch is stopped before logging, so the elapsed time covers only the
                // wrapped call and not the log write.
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, stopwatch.ElapsedMilliseconds);
                return __result;
            } catch (Exception exception) {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                // A bare throw keeps the original exception and its stack trace, so callers see
                // the same failure as without the logger.
                throw;
            }
        }
    public ConstantList<Inline> ExpressionToInlines(IEnumerable<IExpressionSubstring> expressionSubstrings) {
            const string __methodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.IfcMaskParagraphConverter.ExpressionToInlines";
            var __sb = new StringBuilder();
            // Interpolation only calls the argument's ToString, so the sequence is not iterated
            // here and a lazy sequence is consumed only by the wrapped call. A null argument logs
            // as empty text.
            __sb.Append($"System.Collections.Generic.IEnumerable<Eldeza.ExpressionEditor.Visualization.Substring.IExpressionSubstring> expressionSubstrings = {expressionSubstrings} ");


            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
            var stopwatch = Stopwatch.StartNew();
            try {
                var __result = __item0.ExpressionToInlines(expressionSubstrings);

                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, stopwatch.ElapsedMilliseconds);
                return __result;
            } catch (Exception exception) {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                throw;
            }
        }
    /// <summary>
    /// The converter that does the real work; every public member delegates to it.
    /// </summary>
    private readonly IExpressionParagraphConverter<IIfcMaskSubstring> __item0;
    private readonly ILogger _logger;
}
