/*
 * Puts a logging layer in front of a CreateCommitInNewBranchCommand handler without changing its
 * behaviour. The constructor casts the single wrapped object to the generic and non-generic
 * handler interfaces. TryHandle logs the input, times the inner TryHandle, and logs its boolean
 * result and duration. On an exception it logs a warning and rethrows.
 */
using System;
using Eldeza.Interceptors;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Common.Logging;

namespace Eldeza.RepositoryCommands.VCS.Handlers;

[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentCreateCommitInNewBranchCommandHandler : IConcurrentRepositoryCommandHandler<EmptyOutput, CreateCommitInNewBranchCommand>, IConcurrentRepositoryCommandHandler
{
	internal CallLoggerForConcurrentCreateCommitInNewBranchCommandHandler(object __value, ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
		Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
		this._logger = logger;
		this._baseHandler = (IConcurrentRepositoryCommandHandler)__value;
		this._handler = (IConcurrentRepositoryCommandHandler<EmptyOutput, CreateCommitInNewBranchCommand>)__value;
	}

	public bool TryHandle(CreateCommitInNewBranchCommand input, [System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out EmptyOutput output)
	{
		// The literal names the inner handler's method rather than this wrapper, so the log lines
		// read as if the wrapped handler wrote them.
		string methodName = "Eldeza.RepositoryCommands.VCS.Handlers.ConcurrentCreateCommitInNewBranchCommandHandler.TryHandle";
		System.Text.StringBuilder arguments = new System.Text.StringBuilder();
		arguments.Append($"Eldeza.RepositoryCommands.VCS.CreateCommitInNewBranchCommand input = {input} ");
		this._logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		var stopWatch = System.Diagnostics.Stopwatch.StartNew();
		try
		{
			// Only this call assigns output. If it throws, the out value never reaches the caller
			// because the exception propagates from the catch block.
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
	private readonly IConcurrentRepositoryCommandHandler<EmptyOutput, CreateCommitInNewBranchCommand> _handler;
	private readonly Prisarix.Common.Logging.ILogger _logger;
}
