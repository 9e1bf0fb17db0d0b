/*
 * Times and logs each PushAllCommand call to the wrapped handler and otherwise passes it straight
 * through. The constructor validates the arguments and binds the wrapped object through both
 * handler interfaces. TryHandle writes a debug entry before forwarding and a second one with the
 * result and elapsed time. If the forwarded call throws, a warning is logged instead.
 */
using System;
using Eldeza.Interceptors;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Common.Logging;

namespace Eldeza.RepositoryCommands.VCS.Handlers;

[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentPushAllCommandHandler : IConcurrentRepositoryCommandHandler<VcsCommandResult, PushAllCommand>, IConcurrentRepositoryCommandHandler
{
	internal CallLoggerForConcurrentPushAllCommandHandler(object __value, ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
		Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
		this._logger = logger;
		this._baseHandler = (IConcurrentRepositoryCommandHandler)__value;
		this._handler = (IConcurrentRepositoryCommandHandler<VcsCommandResult, PushAllCommand>)__value;
	}

	public bool TryHandle(PushAllCommand input, [System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out VcsCommandResult output)
	{
		string methodName = "Eldeza.RepositoryCommands.VCS.Handlers.ConcurrentPushAllCommandHandler.TryHandle";
		System.Text.StringBuilder arguments = new System.Text.StringBuilder();
		arguments.Append($"Eldeza.RepositoryCommands.VCS.PushAllCommand input = {input} ");
		this._logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		// The stopwatch starts after the entry line is written, so the logged duration covers only
		// the inner TryHandle and not the input formatting.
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
			// The failure path logs no elapsed time, because the duration is only written after a
			// normal return.
			this._logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
			throw;
		}
	}

	private readonly IConcurrentRepositoryCommandHandler _baseHandler;
	private readonly IConcurrentRepositoryCommandHandler<VcsCommandResult, PushAllCommand> _handler;
	private readonly Prisarix.Common.Logging.ILogger _logger;
}
