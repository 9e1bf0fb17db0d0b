/*
 * Wraps another mask paragraph converter and adds logging. Each of its two methods logs the call
 * at Debug level, forwards it to the wrapped converter, and logs the result with the elapsed
 * milliseconds from a Stopwatch. If the wrapped call throws, the exception is logged as a Warning
 * and rethrown unchanged, so callers see the same outcome as with the inner converter alone. The
 * wrapped converter and the logger are both required at construction and never change afterwards.
 * The logged method names point at TableViewMaskParagraphConverter, not at this class.
 */
using System.Windows.Documents;
using Eldeza.ExpressionEditor.Visualization;
using Eldeza.TableView.Visualization;
using Eldeza.TableView.Visualization.Substrings;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.TableView.Visualization;

[System.Diagnostics.DebuggerStepThrough()]
[Eldeza.Interceptors.InterceptorProxyClassAttribute()]
internal sealed class CallLoggerForTableViewMaskParagraphConverter : global::Eldeza.ExpressionEditor.Visualization.IExpressionParagraphConverter<IMaskSubstring> {
    private readonly global::Eldeza.ExpressionEditor.Visualization.IExpressionParagraphConverter<IMaskSubstring> __item0;
    private readonly global::Prisarix.Common.Logging.ILogger _logger;
    internal CallLoggerForTableViewMaskParagraphConverter(global::Eldeza.ExpressionEditor.Visualization.IExpressionParagraphConverter<IMaskSubstring> __value, global::Prisarix.Common.Logging.ILogger logger) {
        // Both checks run before any field is set, so a null argument throws and no instance is
        // produced.
        global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, "__value");
        global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, "logger");
        this._logger = logger;
        this.__item0 = __value;
    }
    public global::Prisarix.Collections.WriteProtected.Constant.List.ConstantList<IMaskSubstring> SplitParagraphsToExpressionSubstrings(global::Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<global::System.Windows.Documents.Paragraph> paragraphs, out bool anyInvalidSubstringIsMet) {
        const string methodName = "Eldeza.TableView.Visualization.TableViewMaskParagraphConverter.SplitParagraphsToExpressionSubstrings";
        System.Text.StringBuilder _arguments = new System.Text.StringBuilder();
        // The paragraph list itself is not written out; only a fixed description of the parameter
        // goes into the log.
        _arguments.Append("Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<System.Windows.Documents.Paragraph> paragraphs = RefLike type without ToString() method ");
        this._logger.Debug("{MethodName} is called {Arguments}", methodName, _arguments.ToString());
        System.Diagnostics.Stopwatch _stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try {
            // The out flag is filled by the inner converter directly and does not appear in any
            // log entry.
            var _result = this.__item0.SplitParagraphsToExpressionSubstrings(paragraphs, out anyInvalidSubstringIsMet);
            // The stopwatch is stopped only on success, so a failing call logs no elapsed time.
            _stopwatch.Stop();
            this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, _result, _stopwatch.ElapsedMilliseconds);
            return _result;
        }
        catch (global::System.Exception ex) {
            this._logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            // A bare throw keeps the original stack trace for the caller.
            throw;
        }
    }
    public global::Prisarix.Collections.WriteProtected.Constant.List.ConstantList<global::System.Windows.Documents.Inline> ExpressionToInlines(global::System.Collections.Generic.IEnumerable<global::Eldeza.ExpressionEditor.Visualization.Substring.IExpressionSubstring> expressionSubstrings) {
        const string methodName = "Eldeza.TableView.Visualization.TableViewMaskParagraphConverter.ExpressionToInlines";
        System.Text.StringBuilder _arguments = new System.Text.StringBuilder();
        // The substrings argument is formatted through its own ToString, so what the log shows
        // depends on the concrete collection passed in.
        _arguments.Append($"System.Collections.Generic.IEnumerable<Eldeza.ExpressionEditor.Visualization.Substring.IExpressionSubstring> expressionSubstrings = {expressionSubstrings} ");
        this._logger.Debug("{MethodName} is called {Arguments}", methodName, _arguments.ToString());
        System.Diagnostics.Stopwatch _stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try {
            var _result = this.__item0.ExpressionToInlines(expressionSubstrings);
            _stopwatch.Stop();
            this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, _result, _stopwatch.ElapsedMilliseconds);
            return _result;
        }
        catch (global::System.Exception ex) {
            this._logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }
}
