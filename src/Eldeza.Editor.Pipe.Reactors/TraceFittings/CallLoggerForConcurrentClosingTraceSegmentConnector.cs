/*
 * Wraps an IConcurrentClosingTraceSegmentConnector and logs each of its two operations,
 * GetConnections and TryConnect, around a forward to the same wrapped instance. Both follow one
 * pattern: format every argument into one string and log it at debug level, time the forwarded
 * call, then log the return value with the elapsed milliseconds. If the call throws, they log a
 * warning and rethrow. The wrapper holds no state beyond the target and the logger, so calls do
 * not affect each other through it.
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
internal sealed class CallLoggerForConcurrentClosingTraceSegmentConnector :
	IConcurrentClosingTraceSegmentConnector
{	
	internal CallLoggerForConcurrentClosingTraceSegmentConnector(IConcurrentClosingTraceSegmentConnector __value, ILogger logger) 
	{
		Guard.ThrowIf.Argument.IsNull(__value, "__value");
		Guard.ThrowIf.Argument.IsNull(logger, "logger");
		this._logger = logger;
		this.Target = __value;
	}

	public global::Eldeza.Editor.Pipe.Events.ClosingTraceSegmentConnectionsData GetConnections(global::Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess,global::Eldeza.ModelsRepository.DataProvider.ModelId traceToInsertId,global::Eldeza.ModelsRepository.BasicData.TraceAxisPlacement traceAxis,global::Eldeza.ServerUtils.Trace.TraceSegmentInsertionPlan plan,global::Eldeza.ModelsRepository.BasicData.TraceConnectionPointParameters endTraceConnection){
		// The constant names the wrapped connector's method rather than this class, so log lines
		// read as if the target wrote them.
		const string methodName = "Eldeza.Editor.Pipe.Reactors.TraceFittings.ConcurrentClosingTraceSegmentConnector.GetConnections";
		var stringBuilder = new StringBuilder();
		stringBuilder.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");
		stringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.ModelId traceToInsertId = {traceToInsertId} ");
		stringBuilder.Append($"Eldeza.ModelsRepository.BasicData.TraceAxisPlacement traceAxis = {traceAxis} ");
		stringBuilder.Append($"Eldeza.ServerUtils.Trace.TraceSegmentInsertionPlan plan = {plan} ");
		stringBuilder.Append($"Eldeza.ModelsRepository.BasicData.TraceConnectionPointParameters endTraceConnection = {endTraceConnection} ");
		// The arguments are formatted on every call, whatever level the logger keeps, because the
		// string is built before Debug is called.
		_logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
		var __stopwatch = Stopwatch.StartNew();
		try
		{
			var __result = this.Target.GetConnections(readAccess,traceToInsertId,traceAxis,plan,endTraceConnection);
			__stopwatch.Stop();
			// The result is passed to the logger as a template value, so how it renders depends on
			// the logger. ElapsedMilliseconds counts whole milliseconds, so a call of 0.7 ms logs
			// as 0.
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, __stopwatch.ElapsedMilliseconds);
			return __result;
		}
		catch (Exception __exception) 
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
			throw;
		}
	}
	public bool TryConnect(global::Eldeza.ServerUtils.Trace.TargetProductInfo target,global::Eldeza.ModelsRepository.Connection.RepositoryWriteAccess writeAccess,global::Eldeza.ModelsRepository.Products.IProductInstance traceToClose,global::Eldeza.ModelsRepository.BasicData.TraceAxisPlacement traceAxis,global::Eldeza.ModelsRepository.BasicData.TraceConnectionPointParameters endTraceConnection,global::Eldeza.ModelsRepository.DataProvider.ModelId? endJointElementId,bool canRotateTrace){
		const string methodName = "Eldeza.Editor.Pipe.Reactors.TraceFittings.ConcurrentClosingTraceSegmentConnector.TryConnect";
		var stringBuilder = new StringBuilder();
		stringBuilder.Append($"Eldeza.ServerUtils.Trace.TargetProductInfo target = {target} ");
		stringBuilder.Append($"Eldeza.ModelsRepository.Connection.RepositoryWriteAccess writeAccess = {writeAccess} ");
		stringBuilder.Append($"Eldeza.ModelsRepository.Products.IProductInstance traceToClose = {traceToClose} ");
		stringBuilder.Append($"Eldeza.ModelsRepository.BasicData.TraceAxisPlacement traceAxis = {traceAxis} ");
		stringBuilder.Append($"Eldeza.ModelsRepository.BasicData.TraceConnectionPointParameters endTraceConnection = {endTraceConnection} ");
		// A null endJointElementId interpolates as an empty string, giving "endJointElementId = "
		// with nothing after it.
		stringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.ModelId? endJointElementId = {endJointElementId} ");
		// The bool renders as True or False.
		stringBuilder.Append($"bool canRotateTrace = {canRotateTrace} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
		var __stopwatch = Stopwatch.StartNew();
		try
		{
			var __result = this.Target.TryConnect(target,writeAccess,traceToClose,traceAxis,endTraceConnection,endJointElementId,canRotateTrace);
			// The stopwatch is stopped before logging so that logging time is not counted. On the
			// exception path it is never stopped, and no time is logged.
			__stopwatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, __stopwatch.ElapsedMilliseconds);
			return __result;
		}
		catch (Exception __exception) 
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
			throw;
		}
	}
	private readonly IConcurrentClosingTraceSegmentConnector Target;
	private readonly ILogger _logger;
}
