/*
 * Wraps an IConcurrentTraceConnectionPointProvider and logs both of its lookups,
 * TryGetFromLinearSegment and GetFromJointElement, around a forward to the wrapped provider. Each
 * lookup formats all its arguments into one debug line, times the forwarded call, and logs the
 * result with the elapsed milliseconds; an exception is logged as a warning and rethrown.
 * TryGetFromLinearSegment returns its parameters through an out value that is not logged, while
 * GetFromJointElement returns them directly, so only the latter's parameters appear in the log.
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
internal sealed class CallLoggerForConcurrentTraceConnectionPointProvider :
	IConcurrentTraceConnectionPointProvider
{	
	internal CallLoggerForConcurrentTraceConnectionPointProvider(IConcurrentTraceConnectionPointProvider __value, ILogger logger) 
	{
		Guard.ThrowIf.Argument.IsNull(__value, "__value");
		Guard.ThrowIf.Argument.IsNull(logger, "logger");
		this._logger = logger;
		this.Target = __value;
	}

	public bool TryGetFromLinearSegment(global::Eldeza.ModelsRepository.Products.IProductInstance trace,global::Eldeza.ModelsRepository.BasicData.TraceAxisKind traceAxisKind,global::Prisarix.Common.ValueObjects.Common.Position3D expectedTraceAxisPosition,global::Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess,[global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out global::Eldeza.ModelsRepository.BasicData.TraceConnectionPointParameters result){
		const string methodName = "Eldeza.Editor.Pipe.Reactors.TraceFittings.ConcurrentTraceConnectionPointProvider.TryGetFromLinearSegment";
		var stringBuilder = new StringBuilder();
		stringBuilder.Append($"Eldeza.ModelsRepository.Products.IProductInstance trace = {trace} ");
		stringBuilder.Append($"Eldeza.ModelsRepository.BasicData.TraceAxisKind traceAxisKind = {traceAxisKind} ");
		// Each value is interpolated with its own ToString, so how a position or a read access
		// shows in the log is up to that type.
		stringBuilder.Append($"Prisarix.Common.ValueObjects.Common.Position3D expectedTraceAxisPosition = {expectedTraceAxisPosition} ");
		stringBuilder.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
		var __stopwatch = Stopwatch.StartNew();
		try
		{
			// Only the bool is logged after the call. The connection point parameters in result go
			// to the caller unseen by the logger, and they may be null when false is returned.
			var __result = this.Target.TryGetFromLinearSegment(trace,traceAxisKind,expectedTraceAxisPosition,readAccess,out result);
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
	/// <summary>
	/// This method has no bool result. The parameters it returns are what gets logged after the
	/// call.
	/// </summary>
	public global::Eldeza.ModelsRepository.BasicData.TraceConnectionPointParameters GetFromJointElement(global::Eldeza.Geometry.Axes.JointElement jointElement,global::Eldeza.ModelsRepository.DataProvider.ProductInstanceId jointElementInstanceId,global::Prisarix.Common.ValueObjects.Common.Position3D outletTraceAxisPosition,global::Eldeza.ModelsRepository.BasicData.TraceAxisKind traceAxisKind){
		const string methodName = "Eldeza.Editor.Pipe.Reactors.TraceFittings.ConcurrentTraceConnectionPointProvider.GetFromJointElement";
		var stringBuilder = new StringBuilder();
		stringBuilder.Append($"Eldeza.Geometry.Axes.JointElement jointElement = {jointElement} ");
		stringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.ProductInstanceId jointElementInstanceId = {jointElementInstanceId} ");
		stringBuilder.Append($"Prisarix.Common.ValueObjects.Common.Position3D outletTraceAxisPosition = {outletTraceAxisPosition} ");
		stringBuilder.Append($"Eldeza.ModelsRepository.BasicData.TraceAxisKind traceAxisKind = {traceAxisKind} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
		var __stopwatch = Stopwatch.StartNew();
		try
		{
			// The arguments are forwarded in declaration order to the same wrapped provider that
			// TryGetFromLinearSegment uses.
			var __result = this.Target.GetFromJointElement(jointElement,jointElementInstanceId,outletTraceAxisPosition,traceAxisKind);
			__stopwatch.Stop();
			// The returned TraceConnectionPointParameters is passed as a template value.
			// ElapsedMilliseconds truncates, so a 2.6 ms lookup logs 2.
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, __stopwatch.ElapsedMilliseconds);
			return __result;
		}
		catch (Exception __exception) 
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
			throw;
		}
	}
	private readonly IConcurrentTraceConnectionPointProvider Target;
	private readonly ILogger _logger;
}
