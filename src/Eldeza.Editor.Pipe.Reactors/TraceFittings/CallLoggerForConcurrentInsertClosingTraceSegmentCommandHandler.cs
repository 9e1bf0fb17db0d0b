/*
 * Puts call logging around a handler for InsertClosingTraceSegmentCommand. On each TryHandle call,
 * the command is logged at debug level, the call goes to the wrapped handler through its generic
 * interface, and the bool result is logged with the time it took. An exception is logged as a
 * warning and rethrown unchanged. The same wrapped object is also held under the non-generic
 * handler interface, and both are cast once in the constructor.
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
internal sealed class CallLoggerForConcurrentInsertClosingTraceSegmentCommandHandler :
	Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.RepositoryCommands.Base.EmptyOutput>, global::Eldeza.Editor.Pipe.Events.InsertClosingTraceSegmentCommand>,
	Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler
{	
	internal CallLoggerForConcurrentInsertClosingTraceSegmentCommandHandler(object __value, ILogger logger) 
	{
		Guard.ThrowIf.Argument.IsNull(__value, "__value");
		Guard.ThrowIf.Argument.IsNull(logger, "logger");
		this._logger = logger;
		this.Target = (Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler)__value;
		this.Target0 = (Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.RepositoryCommands.Base.EmptyOutput>, global::Eldeza.Editor.Pipe.Events.InsertClosingTraceSegmentCommand>)__value;
	}

	public bool TryHandle(global::Eldeza.Editor.Pipe.Events.InsertClosingTraceSegmentCommand input, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.RepositoryCommands.Base.EmptyOutput> output){
		// The logged name is the wrapped handler's, without the CallLogger prefix, so log output
		// names the real handler.
		const string methodName = "Eldeza.Editor.Pipe.Reactors.TraceFittings.ConcurrentInsertClosingTraceSegmentCommandHandler.TryHandle";
		var stringBuilder = new StringBuilder();
		stringBuilder.Append($"Eldeza.Editor.Pipe.Events.InsertClosingTraceSegmentCommand input = {input} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
		var __stopwatch = Stopwatch.StartNew();
		try
		{
			var __result = this.Target0.TryHandle(input,out output);
			__stopwatch.Stop();
			// Elapsed time is counted in whole milliseconds from a stopwatch stopped right after
			// the call, so a 1.9 ms call logs 1.
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, __stopwatch.ElapsedMilliseconds);
			return __result;
		}
		catch (Exception __exception) 
		{
			// Warning level marks the failure. The stopwatch is left running, and no elapsed time
			// is logged for a failed call.
			_logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
			throw;
		}
	}
	private readonly Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler Target;
	private readonly Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.RepositoryCommands.Base.EmptyOutput>, global::Eldeza.Editor.Pipe.Events.InsertClosingTraceSegmentCommand> Target0;
	private readonly ILogger _logger;
}
