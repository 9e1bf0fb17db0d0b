/*
 * Logs each TryHandle call of an InsertAutomaticTraceRouteCommand handler. The command is
 * formatted and logged at debug level, the call is forwarded to the wrapped handler, and the bool
 * result is logged with the elapsed time; any exception is logged as a warning and rethrown. The
 * constructor takes the handler as object and casts it to both handler interfaces. Forwarding uses
 * the generic one, whose output type wraps EmptyOutput.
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
internal sealed class CallLoggerForConcurrentInsertAutomaticTraceRouteCommandHandler :
	Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.RepositoryCommands.Base.EmptyOutput>, global::Eldeza.Editor.Pipe.Events.InsertAutomaticTraceRouteCommand>,
	Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler
{	
	/// <summary>
	/// Null is rejected before the casts run, so a null value never reaches them. A non-null value
	/// lacking either interface throws InvalidCastException.
	/// </summary>
	internal CallLoggerForConcurrentInsertAutomaticTraceRouteCommandHandler(object __value, ILogger logger) 
	{
		Guard.ThrowIf.Argument.IsNull(__value, "__value");
		Guard.ThrowIf.Argument.IsNull(logger, "logger");
		this._logger = logger;
		this.Target = (Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler)__value;
		this.Target0 = (Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.RepositoryCommands.Base.EmptyOutput>, global::Eldeza.Editor.Pipe.Events.InsertAutomaticTraceRouteCommand>)__value;
	}

	public bool TryHandle(global::Eldeza.Editor.Pipe.Events.InsertAutomaticTraceRouteCommand input, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.RepositoryCommands.Base.EmptyOutput> output){
		const string methodName = "Eldeza.Editor.Pipe.Reactors.TraceFittings.ConcurrentInsertAutomaticTraceRouteCommandHandler.TryHandle";
		var stringBuilder = new StringBuilder();
		// The single command argument is formatted with its ToString through interpolation.
		stringBuilder.Append($"Eldeza.Editor.Pipe.Events.InsertAutomaticTraceRouteCommand input = {input} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
		// Timing starts after the debug line, so formatting the command is not counted.
		var __stopwatch = Stopwatch.StartNew();
		try
		{
			var __result = this.Target0.TryHandle(input,out output);
			__stopwatch.Stop();
			// Only the bool is logged. The out value, which carries an EmptyOutput result, is not
			// formatted.
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, __stopwatch.ElapsedMilliseconds);
			return __result;
		}
		catch (Exception __exception) 
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
			throw;
		}
	}
	private readonly Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler Target;
	private readonly Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.RepositoryCommands.Base.EmptyOutput>, global::Eldeza.Editor.Pipe.Events.InsertAutomaticTraceRouteCommand> Target0;
	private readonly ILogger _logger;
}
