/*
 * Wraps a repository command handler for GetClosingTraceSegmentConnectionsCommand so that each
 * TryHandle call is logged with its input, forwarded, and logged again with the bool result and
 * elapsed time, or with a warning if it throws. The wrapped object arrives untyped and is cast
 * once in the constructor to both the non-generic and the generic handler interface. TryHandle
 * forwards through the generic one.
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
internal sealed class CallLoggerForConcurrentGetClosingTraceSegmentConnectionsCommandHandler :
	Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.Editor.Pipe.Events.ClosingTraceSegmentConnectionsData>, global::Eldeza.Editor.Pipe.Events.GetClosingTraceSegmentConnectionsCommand>,
	Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler
{	
	/// <summary>
	/// Null is rejected before the casts run. Both casts apply to the same object, so a non-null
	/// object that lacks either interface throws InvalidCastException here, at construction, rather
	/// than on the first call.
	/// </summary>
	internal CallLoggerForConcurrentGetClosingTraceSegmentConnectionsCommandHandler(object __value, ILogger logger) 
	{
		Guard.ThrowIf.Argument.IsNull(__value, "__value");
		Guard.ThrowIf.Argument.IsNull(logger, "logger");
		this._logger = logger;
		this.Target = (Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler)__value;
		this.Target0 = (Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.Editor.Pipe.Events.ClosingTraceSegmentConnectionsData>, global::Eldeza.Editor.Pipe.Events.GetClosingTraceSegmentConnectionsCommand>)__value;
	}

	public bool TryHandle(global::Eldeza.Editor.Pipe.Events.GetClosingTraceSegmentConnectionsCommand input, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.Editor.Pipe.Events.ClosingTraceSegmentConnectionsData> output){
		const string methodName = "Eldeza.Editor.Pipe.Reactors.TraceFittings.ConcurrentGetClosingTraceSegmentConnectionsCommandHandler.TryHandle";
		var stringBuilder = new StringBuilder();
		stringBuilder.Append($"Eldeza.Editor.Pipe.Events.GetClosingTraceSegmentConnectionsCommand input = {input} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
		var __stopwatch = Stopwatch.StartNew();
		try
		{
			// output is passed straight through as out, so the proxy never reads it. Only the bool
			// is logged, and per MaybeNullWhen(false), output may be null when the result is
			// false.
			var __result = this.Target0.TryHandle(input,out output);
			__stopwatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, __stopwatch.ElapsedMilliseconds);
			return __result;
		}
		catch (Exception __exception) 
		{
			// Failures are logged at warning level, above the debug level of the other two lines.
			// They are then rethrown with the bare throw, which keeps the original stack trace.
			_logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
			throw;
		}
	}
	private readonly Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler Target;
	private readonly Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.Editor.Pipe.Events.ClosingTraceSegmentConnectionsData>, global::Eldeza.Editor.Pipe.Events.GetClosingTraceSegmentConnectionsCommand> Target0;
	private readonly ILogger _logger;
}
