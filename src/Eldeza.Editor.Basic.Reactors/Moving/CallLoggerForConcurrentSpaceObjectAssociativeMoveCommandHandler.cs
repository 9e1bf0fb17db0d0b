/*
 * Acts as a logging proxy for a handler of AssociativeMoveSpaceObjectCommand. Each call first
 * writes a debug entry with the input's text, then times the wrapped TryHandle. The result and
 * elapsed milliseconds are recorded at debug level, and a failure is recorded as a warning before
 * being rethrown unchanged. The wrapped object is cast to both the untyped and typed handler
 * interfaces at construction, so one that does not implement both fails there with
 * InvalidCastException.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Editor.Basic.Events.Moving;
using Eldeza.Interceptors;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Common.Logging;

namespace Eldeza.Editor.Basic.Reactors.Moving;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentSpaceObjectAssociativeMoveCommandHandler :
	IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, AssociativeMoveSpaceObjectCommand>
{
	private readonly IConcurrentRepositoryCommandHandler _untypedValue;
	private readonly IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, AssociativeMoveSpaceObjectCommand> _value;
	private readonly ILogger _logger;

	internal CallLoggerForConcurrentSpaceObjectAssociativeMoveCommandHandler(object value, ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(value);
		Guard.ThrowIf.Argument.IsNull(logger);

		_logger = logger;
		_untypedValue = (IConcurrentRepositoryCommandHandler)value;
		_value = (IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, AssociativeMoveSpaceObjectCommand>)value;
	}

	public bool TryHandle(AssociativeMoveSpaceObjectCommand input,
		[MaybeNullWhen(false)] out IFallibleCommandOutput<EmptyOutput>? output)
	{
		// Names the wrapped handler's method and keys every log entry this proxy writes.
		const string methodId =
			"Eldeza.Editor.Basic.Reactors.Moving.ConcurrentSpaceObjectAssociativeMoveCommandHandler.TryHandle";

		var arguments = new System.Text.StringBuilder();
		arguments.Append(
			$"Eldeza.Editor.Basic.Events.Moving.AssociativeMoveSpaceObjectCommand {nameof(input)} = {input} ");

		_logger.Debug("{MethodName} is called {Arguments}", methodId, arguments.ToString());

		var stopwatch = Stopwatch.StartNew();
		try
		{
			// Output and return value come unchanged from the wrapped handler.
			var returnValue = _value.TryHandle(input, out output);

			stopwatch.Stop();

			// The stopwatch is stopped before logging, so the logged time covers only the wrapped
			// call.
			_logger.Debug(
				"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodId, returnValue,
				stopwatch.ElapsedMilliseconds);
			return returnValue;
		}
		catch (Exception exc)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodId, exc);
			// Rethrowing with a bare throw keeps the original stack trace for callers.
			throw;
		}
	}
}
