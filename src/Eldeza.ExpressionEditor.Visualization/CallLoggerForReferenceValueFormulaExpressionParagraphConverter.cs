/*
 * Adds call logging to a paragraph converter for reference value formula substrings without
 * changing its behaviour. Each method records the method name and its arguments at debug level,
 * then times the call forwarded to the wrapped converter. On success it logs the returned list
 * with the elapsed milliseconds and passes it back. On failure it logs a warning carrying the
 * exception and rethrows that same exception, so callers see exactly what the wrapped converter
 * threw.
 */
using Eldeza.ExpressionEditor.Visualization.Substring;
using Eldeza.Interceptors;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Documents;

namespace Eldeza.ExpressionEditor.Visualization
{
	[System.Diagnostics.DebuggerStepThrough]
	[InterceptorProxyClass]
internal sealed class CallLoggerForReferenceValueFormulaExpressionParagraphConverter : IExpressionParagraphConverter<IReferenceValueFormulaSubstring>
{
	#region fields
	/// <summary>
	/// The wrapped converter is fixed at construction, and both methods delegate to it.
	/// </summary>
	private readonly IExpressionParagraphConverter<IReferenceValueFormulaSubstring> __item0;
	private readonly ILogger _logger;
	#endregion

	#region constructors
	internal CallLoggerForReferenceValueFormulaExpressionParagraphConverter(IExpressionParagraphConverter<IReferenceValueFormulaSubstring> __value, ILogger logger)
	{
		// A null converter or logger is rejected here, before either field is written.
		Guard.ThrowIf.Argument.IsNull(__value);
		Guard.ThrowIf.Argument.IsNull(logger);
		this._logger = logger;
		this.__item0 = __value;
	}
	#endregion

	#region public and override methods
	public ConstantList<IReferenceValueFormulaSubstring> SplitParagraphsToExpressionSubstrings(ReadOnlyList<Paragraph> paragraphs, out bool anyInvalidSubstringIsMet)
	{
		string callerMemberName = "Eldeza.ExpressionEditor.Visualization.ReferenceValueFormulaExpressionParagraphConverter.SplitParagraphsToExpressionSubstrings";
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		// The paragraphs argument is logged as this constant description rather than its contents.
		sb.Append("Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<System.Windows.Documents.Paragraph> paragraphs = RefLike type without ToString() method ");
		_logger.Debug("{MethodName} is called {Arguments}", callerMemberName, sb.ToString());
		System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
		try
		{
			// The out flag is filled by the wrapped converter and handed to the caller untouched.
			ConstantList<IReferenceValueFormulaSubstring> __result = __item0.SplitParagraphsToExpressionSubstrings(paragraphs, out anyInvalidSubstringIsMet);
			sw.Stop();
			// The list is passed to the logger as a value; the elapsed time is read after the
			// stopwatch stops, so it covers only the wrapped call.
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", callerMemberName, __result, sw.ElapsedMilliseconds);
			return __result;
		}
		catch(Exception __exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", callerMemberName, __exception);
			throw;
		}
	}

	public ConstantList<Inline> ExpressionToInlines(System.Collections.Generic.IEnumerable<IExpressionSubstring> expressionSubstrings)
	{
		string callerMemberName = "Eldeza.ExpressionEditor.Visualization.ReferenceValueFormulaExpressionParagraphConverter.ExpressionToInlines";
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		// Interpolating the sequence uses its ToString and does not enumerate it, so logging never
		// consumes a one-pass sequence.
		sb.Append($"System.Collections.Generic.IEnumerable<Eldeza.ExpressionEditor.Visualization.Substring.IExpressionSubstring> expressionSubstrings = {expressionSubstrings} ");
		_logger.Debug("{MethodName} is called {Arguments}", callerMemberName, sb.ToString());
		System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
		try
		{
			ConstantList<Inline> __result = __item0.ExpressionToInlines(expressionSubstrings);
			sw.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", callerMemberName, __result, sw.ElapsedMilliseconds);
			return __result;
		}
		catch(Exception __exception)
		{
			// `throw;` rethrows the original exception object with its stack trace intact, after
			// the warning is written.
			_logger.Warning("{MethodName} throws {@Exception}", callerMemberName, __exception);
			throw;
		}
	}
	#endregion
}
}
