/*
 * Logs calls to a StripCommand handler whose output is a fallible result object. Before
 * forwarding, the command is written at debug level. Afterwards only the boolean return and the
 * elapsed milliseconds are logged, not the output's content. An exception is logged as a warning
 * and rethrown. The output reference is returned exactly as the inner handler produced it.
 */
using System;
using Eldeza.Interceptors;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Common.Logging;

namespace Eldeza.RepositoryCommands.VCS.Handlers;

[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentStripCommandHandler : IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, StripCommand>, IConcurrentRepositoryCommandHandler
{
	internal CallLoggerForConcurrentStripCommandHandler(object __value, ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
		Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
		this._logger = logger;
		this._baseHandler = (IConcurrentRepositoryCommandHandler)__value;
		this._handler = (IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, StripCommand>)__value;
	}

	public bool TryHandle(StripCommand input, [System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out IFallibleCommandOutput<EmptyOutput> output)
	{
		string methodName = "Eldeza.RepositoryCommands.VCS.Handlers.ConcurrentStripCommandHandler.TryHandle";
		System.Text.StringBuilder arguments = new System.Text.StringBuilder();
		arguments.Append($"Eldeza.RepositoryCommands.VCS.StripCommand input = {input} ");
		this._logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		var stopWatch = System.Diagnostics.Stopwatch.StartNew();
		try
		{
			// Only the boolean return is logged, so a true return carrying a failed
			// IFallibleCommandOutput looks the same in the log as a successful strip.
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
	private readonly IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, StripCommand> _handler;
	private readonly Prisarix.Common.Logging.ILogger _logger;
}
