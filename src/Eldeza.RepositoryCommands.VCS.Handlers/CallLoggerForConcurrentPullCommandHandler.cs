/*
 * Forwards PullCommand requests to an inner handler and records each one in the log. The entry is
 * logged at debug level before the call. The boolean result and the time taken in milliseconds are
 * logged after it. Any exception is logged as a warning and rethrown. The VcsCommandResult output
 * passes through untouched and is never written to the log.
 */
using System;
using Eldeza.Interceptors;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Common.Logging;

namespace Eldeza.RepositoryCommands.VCS.Handlers;

[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentPullCommandHandler : IConcurrentRepositoryCommandHandler<VcsCommandResult, PullCommand>, IConcurrentRepositoryCommandHandler
{
	internal CallLoggerForConcurrentPullCommandHandler(object __value, ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
		Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
		this._logger = logger;
		this._baseHandler = (IConcurrentRepositoryCommandHandler)__value;
		this._handler = (IConcurrentRepositoryCommandHandler<VcsCommandResult, PullCommand>)__value;
	}

	public bool TryHandle(PullCommand input, [System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out VcsCommandResult output)
	{
		string methodName = "Eldeza.RepositoryCommands.VCS.Handlers.ConcurrentPullCommandHandler.TryHandle";
		System.Text.StringBuilder arguments = new System.Text.StringBuilder();
		// The input is formatted through its ToString. A null input interpolates as empty text, so
		// the line ends with "input = ".
		arguments.Append($"Eldeza.RepositoryCommands.VCS.PullCommand input = {input} ");
		this._logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		var stopWatch = System.Diagnostics.Stopwatch.StartNew();
		try
		{
			bool returnValue = this._handler.TryHandle(input, out output);
			stopWatch.Stop();
			// Example: if the inner handler returns true after 250 ms, this writes one debug entry
			// carrying the method name, true and 250.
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
	private readonly IConcurrentRepositoryCommandHandler<VcsCommandResult, PullCommand> _handler;
	private readonly Prisarix.Common.Logging.ILogger _logger;
}
