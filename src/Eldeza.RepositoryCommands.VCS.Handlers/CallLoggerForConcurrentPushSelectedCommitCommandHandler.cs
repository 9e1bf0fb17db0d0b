/*
 * Decorates a PushSelectedCommitCommand handler with call logging. The input and the outcome are
 * written at debug level, and any thrown exception at warning level before it is rethrown. The
 * wrapped handler arrives as an object, is checked for null and is cast to both handler
 * interfaces. After that, TryHandle only forwards, measures and logs.
 */
using System;
using Eldeza.Interceptors;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Common.Logging;

namespace Eldeza.RepositoryCommands.VCS.Handlers;

/// <summary>
/// This attribute makes the debugger step through the wrapper into the wrapped handler, so stepping
/// does not stop in the logging code.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentPushSelectedCommitCommandHandler : IConcurrentRepositoryCommandHandler<VcsCommandResult, PushSelectedCommitCommand>, IConcurrentRepositoryCommandHandler
{
	internal CallLoggerForConcurrentPushSelectedCommitCommandHandler(object __value, ILogger logger)
	{
		// A null reference casts to an interface without error, so these guards are the only thing
		// that keeps the stored handler fields from being null.
		Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
		Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
		this._logger = logger;
		this._baseHandler = (IConcurrentRepositoryCommandHandler)__value;
		this._handler = (IConcurrentRepositoryCommandHandler<VcsCommandResult, PushSelectedCommitCommand>)__value;
	}

	public bool TryHandle(PushSelectedCommitCommand input, [System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out VcsCommandResult output)
	{
		string methodName = "Eldeza.RepositoryCommands.VCS.Handlers.ConcurrentPushSelectedCommitCommandHandler.TryHandle";
		System.Text.StringBuilder arguments = new System.Text.StringBuilder();
		arguments.Append($"Eldeza.RepositoryCommands.VCS.PushSelectedCommitCommand input = {input} ");
		this._logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		var stopWatch = System.Diagnostics.Stopwatch.StartNew();
		try
		{
			bool returnValue = this._handler.TryHandle(input, out output);
			stopWatch.Stop();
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
	private readonly IConcurrentRepositoryCommandHandler<VcsCommandResult, PushSelectedCommitCommand> _handler;
	private readonly Prisarix.Common.Logging.ILogger _logger;
}
