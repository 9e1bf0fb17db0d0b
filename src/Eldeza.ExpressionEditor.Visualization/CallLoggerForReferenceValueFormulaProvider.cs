/*
 * Logs calls to a reference value formula provider. TryProvide logs the owner window and the
 * initial formula, then times the call forwarded to the inner provider. It logs the returned flag
 * with the elapsed milliseconds, and any exception is logged as a warning and rethrown.
 */
using Eldeza.Interceptors;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace Eldeza.ExpressionEditor.Visualization
{
	[System.Diagnostics.DebuggerStepThrough]
	[InterceptorProxyClass]
internal sealed class CallLoggerForReferenceValueFormulaProvider : IReferenceValueFormulaProvider
{
	#region fields
	private readonly IReferenceValueFormulaProvider __item0;
	private readonly ILogger _logger;
	#endregion

	#region constructors
	internal CallLoggerForReferenceValueFormulaProvider(IReferenceValueFormulaProvider __value, ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(__value);
		Guard.ThrowIf.Argument.IsNull(logger);
		this._logger = logger;
		this.__item0 = __value;
	}
	#endregion

	#region public and override methods
	/// <summary>
	/// MaybeNullWhen(false) marks formula as possibly null when false is returned. The wrapper
	/// passes the inner provider's out value through unchanged.
	/// </summary>
	public bool TryProvide(System.Windows.Window? ownerWindow, ReferenceValueFormulaOfTreeItem initialFormula, [System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out ReferenceValueFormulaOfTreeItem formula)
	{
		string callerMemberName = "Eldeza.ExpressionEditor.Visualization.ReferenceValueFormulaProvider.TryProvide";
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		// A null ownerWindow interpolates as empty text.
		sb.Append($"System.Windows.Window? ownerWindow = {ownerWindow} ");
		sb.Append($"Eldeza.ExpressionEditor.Visualization.ReferenceValueFormulaOfTreeItem initialFormula = {initialFormula} ");
		_logger.Debug("{MethodName} is called {Arguments}", callerMemberName, sb.ToString());
		System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
		try
		{
			bool __result = __item0.TryProvide(ownerWindow, initialFormula, out formula);
			sw.Stop();
			// Only the boolean result is logged, not the formula produced through the out
			// parameter.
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
