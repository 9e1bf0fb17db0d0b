/*
 * Wraps another paragraph converter for editor property filter substrings and logs every call made
 * to it. Each method follows the same steps: log the method name and an argument summary at debug
 * level, start a stopwatch, forward the call to the inner converter, log the result with the
 * elapsed milliseconds, and return that result unchanged. If the inner call throws, the exception
 * is logged as a warning and rethrown by `throw;`, which keeps its stack trace. The only state is
 * the inner converter and the logger, both set once in the constructor.
 */
using Eldeza.ExpressionEditor.Visualization.Substring;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Documents;

namespace Eldeza.ExpressionEditor.Visualization
{
	/// <summary>
	/// DebuggerStepThrough tells the debugger not to stop inside these forwarding methods while
	/// stepping.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[InterceptorProxyClass]
internal sealed class CallLoggerForEditorPropertyFilterExpressionParagraphConverter : IExpressionParagraphConverter<IEditorPropertyFilterExpressionSubstring>
{
	#region fields
	/// <summary>
	/// Every call is forwarded to this converter, and its return values and out value reach the
	/// caller as they are.
	/// </summary>
	private readonly IExpressionParagraphConverter<IEditorPropertyFilterExpressionSubstring> __item0;
	private readonly ILogger _logger;
	#endregion

	#region constructors
	internal CallLoggerForEditorPropertyFilterExpressionParagraphConverter(IExpressionParagraphConverter<IEditorPropertyFilterExpressionSubstring> __value, ILogger logger)
	{
		// Both arguments pass the guards before either field is assigned.
		Guard.ThrowIf.Argument.IsNull(__value);
		Guard.ThrowIf.Argument.IsNull(logger);
		this._logger = logger;
		this.__item0 = __value;
	}
	#endregion

	#region public and override methods
	public ConstantList<IEditorPropertyFilterExpressionSubstring> SplitParagraphsToExpressionSubstrings(ReadOnlyList<Paragraph> paragraphs, out bool anyInvalidSubstringIsMet)
	{
		string callerMemberName = "Eldeza.ExpressionEditor.Visualization.EditorPropertyFilterExpressionParagraphConverter.SplitParagraphsToExpressionSubstrings";
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		// The paragraphs are logged as this fixed text and never by their contents, so the debug
		// entry shows only the parameter's type.
		sb.Append("Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<System.Windows.Documents.Paragraph> paragraphs = RefLike type without ToString() method ");
		_logger.Debug("{MethodName} is called {Arguments}", callerMemberName, sb.ToString());
		System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
		try
		{
			// anyInvalidSubstringIsMet is passed straight through, so its value comes entirely
			// from the inner converter. If that call throws, the rethrow means the caller never
			// reads it.
			ConstantList<IEditorPropertyFilterExpressionSubstring> __result = __item0.SplitParagraphsToExpressionSubstrings(paragraphs, out anyInvalidSubstringIsMet);
			sw.Stop();
			// Elapsed time is logged only on success, because the exception path neither stops nor
			// reports the stopwatch.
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
		string callerMemberName = "Eldeza.ExpressionEditor.Visualization.EditorPropertyFilterExpressionParagraphConverter.ExpressionToInlines";
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		// The interpolation calls ToString on the sequence object itself and does not enumerate
		// it. A null sequence appears as an empty string.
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
			_logger.Warning("{MethodName} throws {@Exception}", callerMemberName, __exception);
			throw;
		}
	}
	#endregion
}
}
