/*
 * Wraps a handler for MoveSpaceObjectCommand and logs each call around it. The input is logged at
 * debug level and the inner TryHandle is timed with a stopwatch. On a normal return, the return
 * value and elapsed milliseconds are logged. Any exception is logged as a warning and rethrown.
 * The constructor casts the single wrapped object to both the untyped and typed handler
 * interfaces, so an object lacking either throws InvalidCastException at construction.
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
internal sealed class CallLoggerForConcurrentObjectMoveCommandHandler :
	IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, MoveSpaceObjectCommand>
{
	private readonly IConcurrentRepositoryCommandHandler _untypedValue;
	private readonly IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, MoveSpaceObjectCommand> _value;
	private readonly ILogger _logger;

	internal CallLoggerForConcurrentObjectMoveCommandHandler(object value, ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(value);
		Guard.ThrowIf.Argument.IsNull(logger);

		_logger = logger;
		_untypedValue = (IConcurrentRepositoryCommandHandler)value;
		_value = (IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, MoveSpaceObjectCommand>)value;
	}

	public bool TryHandle(MoveSpaceObjectCommand input,
		[MaybeNullWhen(false)] out IFallibleCommandOutput<EmptyOutput>? output)
	{
		// Serves as the log key naming the wrapped handler's method, not this proxy.
		const string methodId =
			"Eldeza.Editor.Basic.Reactors.Moving.ConcurrentObjectMoveCommandHandler.TryHandle";

		var arguments = new System.Text.StringBuilder();
		// The input is rendered through its ToString via string interpolation.
		arguments.Append($"Eldeza.Editor.Basic.Events.Moving.MoveSpaceObjectCommand {nameof(input)} = {input} ");

		_logger.Debug("{MethodName} is called {Arguments}", methodId, arguments.ToString());

		var stopwatch = Stopwatch.StartNew();
		try
		{
			// The output flows straight from the wrapped handler; this proxy neither inspects nor
			// alters it.
			var returnValue = _value.TryHandle(input, out output);

			stopwatch.Stop();

			_logger.Debug(
				"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodId, returnValue,
				stopwatch.ElapsedMilliseconds);
			return returnValue;
		}
		catch (Exception exc)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodId, exc);
			// A bare throw rethrows the same exception with its original stack trace, after the
			// warning is logged; no elapsed time is logged on this path.
			throw;
		}
	}
}
