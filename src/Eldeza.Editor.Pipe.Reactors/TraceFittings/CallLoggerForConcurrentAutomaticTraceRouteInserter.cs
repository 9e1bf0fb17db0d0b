/*
 * Wraps an IConcurrentAutomaticTraceRouteInserter so that each TryInsertTraceRoute call is logged
 * at debug level with its arguments, forwarded unchanged, and then logged again with its result
 * and elapsed time. Exceptions from the wrapped inserter are logged as warnings and rethrown, so
 * callers see the same outcome as they would without the wrapper.
 */
#nullable enable
#pragma warning disable
using System;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;
using Prisarix.Common.Guard;
using System.Diagnostics;
using System.Text;

namespace Eldeza.Editor.Pipe.Reactors.TraceFittings;

[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentAutomaticTraceRouteInserter :
	IConcurrentAutomaticTraceRouteInserter
{	
	/// <summary>
	/// Both the wrapped inserter and the logger are checked for null before either field is
	/// assigned.
	/// </summary>
	internal CallLoggerForConcurrentAutomaticTraceRouteInserter(IConcurrentAutomaticTraceRouteInserter __value, ILogger logger) 
	{
		Guard.ThrowIf.Argument.IsNull(__value, "__value");
		Guard.ThrowIf.Argument.IsNull(logger, "logger");
		this._logger = logger;
		this.Target = __value;
	}

	public bool TryInsertTraceRoute(global::Eldeza.AutomaticTraceRouting.DataDefinition.AutomaticTraceRoute traceRoute,global::Eldeza.ServerUtils.Trace.TargetProductInfo target,global::Eldeza.ModelsRepository.Connection.RepositoryWriteAccess writeAccess){
		const string methodName = "Eldeza.Editor.Pipe.Reactors.TraceFittings.ConcurrentAutomaticTraceRouteInserter.TryInsertTraceRoute";
		var stringBuilder = new StringBuilder();
		// Each argument is formatted through string interpolation, and a null argument renders as
		// nothing after the equals sign.
		stringBuilder.Append($"Eldeza.AutomaticTraceRouting.DataDefinition.AutomaticTraceRoute traceRoute = {traceRoute} ");
		stringBuilder.Append($"Eldeza.ServerUtils.Trace.TargetProductInfo target = {target} ");
		stringBuilder.Append($"Eldeza.ModelsRepository.Connection.RepositoryWriteAccess writeAccess = {writeAccess} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
		// Timing starts only after the argument string is built and logged, so the reported time
		// covers only the wrapped call.
		var __stopwatch = Stopwatch.StartNew();
		try
		{
			var __result = this.Target.TryInsertTraceRoute(traceRoute,target,writeAccess);
			__stopwatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, __stopwatch.ElapsedMilliseconds);
			return __result;
		}
		catch (Exception __exception) 
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
			// The bare throw keeps the original stack trace.
			throw;
		}
	}
	private readonly IConcurrentAutomaticTraceRouteInserter Target;
	private readonly ILogger _logger;
}
