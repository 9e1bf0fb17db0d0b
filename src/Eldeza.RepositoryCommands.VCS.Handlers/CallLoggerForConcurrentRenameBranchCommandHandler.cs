/*
 * Adds entry, result and failure logging around a RenameBranchCommand handler. Each call logs the
 * command at debug level. It then delegates to the inner TryHandle and logs the returned flag with
 * the elapsed milliseconds. An exception is logged as a warning and rethrown unchanged. The
 * EmptyOutput result is passed back as the inner handler set it.
 */
using System;
using Eldeza.Interceptors;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Common.Logging;

namespace Eldeza.RepositoryCommands.VCS.Handlers;

[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentRenameBranchCommandHandler : IConcurrentRepositoryCommandHandler<EmptyOutput, RenameBranchCommand>, IConcurrentRepositoryCommandHandler
{
	internal CallLoggerForConcurrentRenameBranchCommandHandler(object __value, ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
		Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
		this._logger = logger;
		this._baseHandler = (IConcurrentRepositoryCommandHandler)__value;
		this._handler = (IConcurrentRepositoryCommandHandler<EmptyOutput, RenameBranchCommand>)__value;
	}

	public bool TryHandle(RenameBranchCommand input, [System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out EmptyOutput output)
	{
		string methodName = "Eldeza.RepositoryCommands.VCS.Handlers.ConcurrentRenameBranchCommandHandler.TryHandle";
		// The builder holds a single argument entry, the command, which keeps the "is called" line
		// in one fixed shape.
		System.Text.StringBuilder arguments = new System.Text.StringBuilder();
		arguments.Append($"Eldeza.RepositoryCommands.VCS.RenameBranchCommand input = {input} ");
		this._logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		var stopWatch = System.Diagnostics.Stopwatch.StartNew();
		try
		{
			bool returnValue = this._handler.TryHandle(input, out output);
			stopWatch.Stop();
			// A false result is still only a debug entry. Only exceptions produce warning-level
			// output.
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
	private readonly IConcurrentRepositoryCommandHandler<EmptyOutput, RenameBranchCommand> _handler;
	private readonly Prisarix.Common.Logging.ILogger _logger;
}
