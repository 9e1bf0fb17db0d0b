/*
 * Logs calls into a handler for InsertNextTraceSegmentCommand whose output wraps
 * InsertedTraceSegmentData. TryHandle formats the command into a debug line, forwards it to the
 * wrapped handler, and logs the returned bool with the elapsed milliseconds. If the handler
 * throws, a warning with the exception is logged and the same exception is rethrown. The
 * constructor casts the wrapped object to the generic and the non-generic handler interfaces, and
 * calls go through the generic one.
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
internal sealed class CallLoggerForConcurrentInsertNextTraceSegmentCommandHandler :
	Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.Editor.Pipe.Events.InsertedTraceSegmentData>, global::Eldeza.Editor.Pipe.Events.InsertNextTraceSegmentCommand>,
	Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler
{	
	internal CallLoggerForConcurrentInsertNextTraceSegmentCommandHandler(object __value, ILogger logger) 
	{
		Guard.ThrowIf.Argument.IsNull(__value, "__value");
		Guard.ThrowIf.Argument.IsNull(logger, "logger");
		this._logger = logger;
		this.Target = (Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler)__value;
		// Both fields end up referring to the same instance, and the generic cast is the one
		// TryHandle relies on.
		this.Target0 = (Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.Editor.Pipe.Events.InsertedTraceSegmentData>, global::Eldeza.Editor.Pipe.Events.InsertNextTraceSegmentCommand>)__value;
	}

	public bool TryHandle(global::Eldeza.Editor.Pipe.Events.InsertNextTraceSegmentCommand input, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.Editor.Pipe.Events.InsertedTraceSegmentData> output){
		const string methodName = "Eldeza.Editor.Pipe.Reactors.TraceFittings.ConcurrentInsertNextTraceSegmentCommandHandler.TryHandle";
		var stringBuilder = new StringBuilder();
		stringBuilder.Append($"Eldeza.Editor.Pipe.Events.InsertNextTraceSegmentCommand input = {input} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
		var __stopwatch = Stopwatch.StartNew();
		try
		{
			// The out argument goes directly to the target, so whatever it assigns, including null
			// on a false result, reaches the caller unchanged and unlogged.
			var __result = this.Target0.TryHandle(input,out output);
			__stopwatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, __stopwatch.ElapsedMilliseconds);
			return __result;
		}
		catch (Exception __exception) 
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
			// The bare throw keeps the original stack trace for the caller.
			throw;
		}
	}
	private readonly Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler Target;
	private readonly Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.Editor.Pipe.Events.InsertedTraceSegmentData>, global::Eldeza.Editor.Pipe.Events.InsertNextTraceSegmentCommand> Target0;
	private readonly ILogger _logger;
}
