/*
 * Logs every call made through this wrapper to a CreateCommitCommand handler. Before the call it
 * writes a debug line with the input. After the call it writes a debug line with the returned flag
 * and the elapsed milliseconds. If the call throws, it writes a warning with the exception and
 * rethrows it. TryHandle hands the input and the out value straight to the inner handler, so
 * callers get exactly the inner result.
 */
using System;
using Eldeza.Interceptors;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Common.Logging;

namespace Eldeza.RepositoryCommands.VCS.Handlers;

[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentCreateCommitCommandHandler : IConcurrentRepositoryCommandHandler<EmptyOutput, CreateCommitCommand>, IConcurrentRepositoryCommandHandler
{
	/// <summary>
	/// Each cast from __value is an explicit reference cast, so construction fails with an invalid
	/// cast if the object lacks either handler interface.
	/// </summary>
	internal CallLoggerForConcurrentCreateCommitCommandHandler(object __value, ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
		Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
		this._logger = logger;
		this._baseHandler = (IConcurrentRepositoryCommandHandler)__value;
		this._handler = (IConcurrentRepositoryCommandHandler<EmptyOutput, CreateCommitCommand>)__value;
	}

	public bool TryHandle(CreateCommitCommand input, [System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out EmptyOutput output)
	{
		string methodName = "Eldeza.RepositoryCommands.VCS.Handlers.ConcurrentCreateCommitCommandHandler.TryHandle";
		System.Text.StringBuilder arguments = new System.Text.StringBuilder();
		arguments.Append($"Eldeza.RepositoryCommands.VCS.CreateCommitCommand input = {input} ");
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
			// A bare throw rethrows the same exception object with its original stack trace, so
			// the wrapper adds a log entry but changes nothing the caller sees.
			throw;
		}
	}

	private readonly IConcurrentRepositoryCommandHandler _baseHandler;
	private readonly IConcurrentRepositoryCommandHandler<EmptyOutput, CreateCommitCommand> _handler;
	private readonly Prisarix.Common.Logging.ILogger _logger;
}
