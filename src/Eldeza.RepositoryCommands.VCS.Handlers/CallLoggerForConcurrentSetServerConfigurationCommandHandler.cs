/*
 * Wraps a SetServerConfigurationCommand handler to log each call. A debug line records the
 * incoming command. A second debug line records the inner handler's boolean result and how long it
 * ran. A warning records any exception before it propagates. Results and exceptions are not
 * altered.
 */
using System;
using Eldeza.Interceptors;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Common.Logging;

namespace Eldeza.RepositoryCommands.VCS.Handlers;

[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentSetServerConfigurationCommandHandler : IConcurrentRepositoryCommandHandler<EmptyOutput, SetServerConfigurationCommand>, IConcurrentRepositoryCommandHandler
{
	internal CallLoggerForConcurrentSetServerConfigurationCommandHandler(object __value, ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
		Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
		// The logger is stored before the handler casts run, but a failing cast still aborts the
		// whole construction, so no half-built instance escapes.
		this._logger = logger;
		this._baseHandler = (IConcurrentRepositoryCommandHandler)__value;
		this._handler = (IConcurrentRepositoryCommandHandler<EmptyOutput, SetServerConfigurationCommand>)__value;
	}

	public bool TryHandle(SetServerConfigurationCommand input, [System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out EmptyOutput output)
	{
		string methodName = "Eldeza.RepositoryCommands.VCS.Handlers.ConcurrentSetServerConfigurationCommandHandler.TryHandle";
		System.Text.StringBuilder arguments = new System.Text.StringBuilder();
		arguments.Append($"Eldeza.RepositoryCommands.VCS.SetServerConfigurationCommand input = {input} ");
		this._logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		var stopWatch = System.Diagnostics.Stopwatch.StartNew();
		try
		{
			bool returnValue = this._handler.TryHandle(input, out output);
			stopWatch.Stop();
			// ElapsedMilliseconds counts whole milliseconds, so a call that takes 0.8 ms is logged
			// as 0.
			this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopWatch.ElapsedMilliseconds);

			return returnValue;
		}
		catch (Exception exception)
		{
			this._logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
			throw;
		}
	}

	private readonly IConcurrentRepositoryCommandHandler _baseHandler;
	private readonly IConcurrentRepositoryCommandHandler<EmptyOutput, SetServerConfigurationCommand> _handler;
	private readonly Prisarix.Common.Logging.ILogger _logger;
}
