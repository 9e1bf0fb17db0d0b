/*
 * Wraps an IConcurrentLinearSegmentInstanceCreator so that each TryCreate call logs its three
 * inputs at debug level, forwards them with the out parameter to the wrapped creator, and logs the
 * bool result with the elapsed time. A throw from the creator is logged as a warning and rethrown.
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
internal sealed class CallLoggerForConcurrentLinearSegmentInstanceCreator :
	IConcurrentLinearSegmentInstanceCreator
{	
	/// <summary>
	/// The creator and the logger are both checked for null before either is stored.
	/// </summary>
	internal CallLoggerForConcurrentLinearSegmentInstanceCreator(IConcurrentLinearSegmentInstanceCreator __value, ILogger logger) 
	{
		Guard.ThrowIf.Argument.IsNull(__value, "__value");
		Guard.ThrowIf.Argument.IsNull(logger, "logger");
		this._logger = logger;
		this.Target = __value;
	}

	/// <summary>
	/// createdTraceInstance is not formatted, before or after the call; only the inputs and the
	/// bool appear in the log. Per MaybeNullWhen(false), the instance may be null when false is
	/// returned.
	/// </summary>
	public bool TryCreate(global::Eldeza.ServerUtils.Trace.TargetProductInfo targetProductInfo,global::Eldeza.ModelsRepository.Connection.RepositoryWriteAccess writeAccess,global::Eldeza.ModelsRepository.Products.IProduct traceProduct,[global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out global::Eldeza.ModelsRepository.Products.IProductInstance createdTraceInstance){
		const string methodName = "Eldeza.Editor.Pipe.Reactors.TraceFittings.ConcurrentLinearSegmentInstanceCreator.TryCreate";
		var stringBuilder = new StringBuilder();
		stringBuilder.Append($"Eldeza.ServerUtils.Trace.TargetProductInfo targetProductInfo = {targetProductInfo} ");
		stringBuilder.Append($"Eldeza.ModelsRepository.Connection.RepositoryWriteAccess writeAccess = {writeAccess} ");
		stringBuilder.Append($"Eldeza.ModelsRepository.Products.IProduct traceProduct = {traceProduct} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
		// The stopwatch measures the forwarded call alone, since formatting and the first log line
		// run before it starts.
		var __stopwatch = Stopwatch.StartNew();
		try
		{
			var __result = this.Target.TryCreate(targetProductInfo,writeAccess,traceProduct,out createdTraceInstance);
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
	private readonly IConcurrentLinearSegmentInstanceCreator Target;
	private readonly ILogger _logger;
}
