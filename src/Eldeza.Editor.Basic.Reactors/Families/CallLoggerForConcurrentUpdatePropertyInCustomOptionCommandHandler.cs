/*
 * Wraps the UpdatePropertyInCustomOptionCommand handler to log each call. It writes a debug entry
 * with the input before delegating and a debug entry with the result and elapsed milliseconds
 * after. If the call throws, it writes a warning with the exception and rethrows it.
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
internal sealed class CallLoggerForConcurrentUpdatePropertyInCustomOptionCommandHandler
	: IConcurrentRepositoryCommandHandler<EmptyOutput, UpdatePropertyInCustomOptionCommand>
{
	private const string MethodName =
		"Eldeza.Editor.Basic.Reactors.Families.ConcurrentUpdatePropertyInCustomOptionCommandHandler.TryHandle";

	private readonly IConcurrentRepositoryCommandHandler _untypedHandler;

	private readonly IConcurrentRepositoryCommandHandler<EmptyOutput, UpdatePropertyInCustomOptionCommand> _handler;

	private readonly ILogger _logger;

	/// <summary>
	/// The target is cast to both the untyped and the typed handler interface, so an object lacking
	/// either fails with InvalidCastException at construction.
	/// </summary>
	internal CallLoggerForConcurrentUpdatePropertyInCustomOptionCommandHandler(object target, ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(target);
		Guard.ThrowIf.Argument.IsNull(logger);

		_logger = logger;
		_untypedHandler = (IConcurrentRepositoryCommandHandler)target;
		_handler = (IConcurrentRepositoryCommandHandler<EmptyOutput, UpdatePropertyInCustomOptionCommand>)target;
	}

	public bool TryHandle(
		UpdatePropertyInCustomOptionCommand input,
		[MaybeNullWhen(false)] out EmptyOutput output)
	{
		var arguments = new StringBuilder();
		// The argument text relies on the command's ToString.
		arguments.Append($"Eldeza.Editor.Basic.Events.Families.UpdatePropertyInCustomOptionCommand input = {input} ");

		_logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());

		var stopwatch = Stopwatch.StartNew();

		try
		{
			// The wrapped handler assigns output, and the proxy passes it through unchanged.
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
			// A bare throw keeps the original stack trace; no elapsed time is logged on this path.
			throw;
		}
	}
}
