/*
 * Wraps another IIfcModelConstructionChoiceResolver and logs every TryResolve call around the
 * forwarded call. Before the call it logs the method name and arguments at Debug level. After it,
 * it logs the return value and the elapsed milliseconds. If the call throws, it logs the exception
 * at Warning level. The result and the out choice come unchanged from the wrapped resolver, and
 * the choice itself is never logged.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Interceptors;

namespace Eldeza.ImportToProject.Visualization.IfcModelConstructions;

[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForIfcModelConstructionChoiceResolver : IIfcModelConstructionChoiceResolver
{
	private readonly IIfcModelConstructionChoiceResolver __item0;
	private readonly Prisarix.Common.Logging.ILogger _logger;

	/// <summary>
	/// Construct proxy for the type.
	/// </summary>
	/// <param name="__value">Value assigned to the first constructor parameter.</param>
	/// <param name="logger">Value assigned to the second constructor parameter.</param>
	internal CallLoggerForIfcModelConstructionChoiceResolver(IIfcModelConstructionChoiceResolver __value, Prisarix.Common.Logging.ILogger logger)
	{
		// Both dependencies are required; a null one fails construction before any field is
		// assigned.
		Guard.ThrowIf.Argument.IsNull(__value);
		Guard.ThrowIf.Argument.IsNull(logger);
		_logger = logger;
		__item0 = __value;
	}

	public bool TryResolve(
		Eldeza.Import.Commands.IfcModelConstructions.IfcModelConstructionAnalysis analysis,
		IfcModelConstructionChoiceMode mode,
		[MaybeNullWhen(false)] out IfcModelConstructionChoice choice)
	{
		var ___InterceptorMethodReturnValue = default(bool);
		var ___InterceptorException = default(Exception?);
		const string ___InterceptorMethodName = "Eldeza.ImportToProject.Visualization.IfcModelConstructions.IfcModelConstructionChoiceResolver.TryResolve";
		var ___InterceptorArgsBuilder = new System.Text.StringBuilder();
		// The argument text is built on every call from each argument's interpolated ToString,
		// before the logger decides whether to write it.
		___InterceptorArgsBuilder.Append($"Eldeza.Import.Commands.IfcModelConstructions.IfcModelConstructionAnalysis analysis = {analysis} ");
		___InterceptorArgsBuilder
			.Append($"Eldeza.ImportToProject.Visualization.IfcModelConstructions.IfcModelConstructionChoiceMode mode = {mode} ");
		_logger.Debug("{MethodName} is called {Arguments}", ___InterceptorMethodName, ___InterceptorArgsBuilder.ToString());
		var ___InterceptorStopwatch = System.Diagnostics.Stopwatch.StartNew();
		try
		{
			// The out choice is passed straight through, so its value on false is whatever the
			// wrapped resolver leaves.
			___InterceptorMethodReturnValue = __item0.TryResolve(analysis, mode, out choice);
			___InterceptorStopwatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", ___InterceptorMethodName, ___InterceptorMethodReturnValue,
				___InterceptorStopwatch.ElapsedMilliseconds);
			return ___InterceptorMethodReturnValue;
		}
		catch (Exception ___InterceptorExceptionItem)
		{
			___InterceptorException = ___InterceptorExceptionItem;
			// The bare throw rethrows the original exception with its stack trace, so callers see
			// the same failure as without the wrapper; no elapsed time is logged on this path.
			_logger.Warning("{MethodName} throws {@Exception}", ___InterceptorMethodName, ___InterceptorException);
			throw;
		}
	}
}
