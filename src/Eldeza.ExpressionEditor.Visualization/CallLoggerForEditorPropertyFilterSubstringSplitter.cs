/*
 * Logs calls to an object that is both a property filter substring splitter and an
 * expression-to-substring splitter. ExpressionToSubstrings logs the incoming expression, times the
 * call forwarded to the inner object, and logs the result with its elapsed milliseconds. Any
 * exception is logged as a warning and rethrown. Both interface fields hold the same object, cast
 * from the single constructor argument.
 */
using Eldeza.ExpressionEditor.Visualization.Substring;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ExpressionEditor.Visualization
{
	[System.Diagnostics.DebuggerStepThrough]
	[InterceptorProxyClass]
internal sealed class CallLoggerForEditorPropertyFilterSubstringSplitter : IEditorPropertyFilterSubstringSplitter, IExpressionToSubstringSplitter<IFilterExpression<EditorPropertyFilterCondition>, IExpressionSubstring<PropertyFilterExpressionReferenceBuilder<ExpressionConditionId>>>
{
	#region fields
	private readonly IEditorPropertyFilterSubstringSplitter __item0;
	private readonly IExpressionToSubstringSplitter<IFilterExpression<EditorPropertyFilterCondition>, IExpressionSubstring<PropertyFilterExpressionReferenceBuilder<ExpressionConditionId>>> __item1;
	private readonly ILogger _logger;
	#endregion

	#region constructors
	/// <summary>
	/// __value must implement both interfaces. Otherwise one of the casts throws
	/// InvalidCastException and the wrapper is not created.
	/// </summary>
	internal CallLoggerForEditorPropertyFilterSubstringSplitter(object __value, ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(__value);
		Guard.ThrowIf.Argument.IsNull(logger);
		this._logger = logger;
		this.__item0 = (IEditorPropertyFilterSubstringSplitter)__value;
		this.__item1 = (IExpressionToSubstringSplitter<IFilterExpression<EditorPropertyFilterCondition>, IExpressionSubstring<PropertyFilterExpressionReferenceBuilder<ExpressionConditionId>>>)__value;
	}
	#endregion

	#region public and override methods
	public System.Collections.Generic.IEnumerable<IExpressionSubstring<PropertyFilterExpressionReferenceBuilder<ExpressionConditionId>>> ExpressionToSubstrings(IFilterExpression<EditorPropertyFilterCondition> expression)
	{
		string callerMemberName = "Eldeza.ExpressionEditor.Visualization.EditorPropertyFilterSubstringSplitter.ExpressionToSubstrings";
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		// The expression is logged through its own ToString; a null expression shows as empty
		// text.
		sb.Append($"Eldeza.ModelsRepository.DataProvider.IFilterExpression<Eldeza.ExpressionEditor.EditorPropertyFilterCondition> expression = {expression} ");
		_logger.Debug("{MethodName} is called {Arguments}", callerMemberName, sb.ToString());
		System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
		try
		{
			// The call goes through the field typed as the generic splitter interface. If the
			// returned sequence is evaluated lazily, the stopwatch and the catch cover only the
			// call that produces it, not its later enumeration. The logged result is the sequence
			// object, not its items.
			System.Collections.Generic.IEnumerable<IExpressionSubstring<PropertyFilterExpressionReferenceBuilder<ExpressionConditionId>>> __result = __item1.ExpressionToSubstrings(expression);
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
