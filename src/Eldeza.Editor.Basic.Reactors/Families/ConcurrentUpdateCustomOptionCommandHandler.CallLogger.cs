/*
 * Decorates the UpdateCustomOptionInfoCommand handler with call logging. It emits a debug line
 * with the input, then a debug line with the return value and timing, or a warning when the call
 * throws.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Eldeza.Editor.Basic.Events.Families;
using Eldeza.Interceptors;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Common.Logging;

namespace Eldeza.Editor.Basic.Reactors.Families;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class
	CallLoggerForConcurrentUpdateCustomOptionCommandHandler
	: IConcurrentRepositoryCommandHandler<EmptyOutput, UpdateCustomOptionInfoCommand>
{
	private const string MethodName =
		"Eldeza.Editor.Basic.Reactors.Families.ConcurrentUpdateCustomOptionCommandHandler.TryHandle";

	private readonly IConcurrentRepositoryCommandHandler _untypedHandler;

	private readonly IConcurrentRepositoryCommandHandler<EmptyOutput, UpdateCustomOptionInfoCommand> _handler;

	private readonly ILogger _logger;

	/// <summary>
	/// Both casts run here, so a target that implements only one of the two handler interfaces is
	/// rejected at once with InvalidCastException.
	/// </summary>
	internal CallLoggerForConcurrentUpdateCustomOptionCommandHandler(object target, ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(target);
		Guard.ThrowIf.Argument.IsNull(logger);

		_logger = logger;
		_untypedHandler = (IConcurrentRepositoryCommandHandler)target;
		_handler = (IConcurrentRepositoryCommandHandler<EmptyOutput, UpdateCustomOptionInfoCommand>)target;
	}

	public bool TryHandle(
		UpdateCustomOptionInfoCommand input,
		[MaybeNullWhen(false)] out EmptyOutput output)
	{
		var arguments = new StringBuilder();
		arguments.Append($"Eldeza.Editor.Basic.Events.Families.UpdateCustomOptionInfoCommand input = {input} ");

		_logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());

		// Timing covers only the delegated TryHandle call, not building or logging the argument
		// text.
		var stopwatch = Stopwatch.StartNew();

		try
		{
			var result = _handler.TryHandle(input, out output);

			stopwatch.Stop();
			_logger.Debug(
				"{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
				MethodName,
				result,
				stopwatch.ElapsedMilliseconds);

			return result;
		}
		catch (Exception exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
			// After the warning is written, the exception propagates to the caller with its stack
			// trace intact.
			throw;
		}
	}
}
