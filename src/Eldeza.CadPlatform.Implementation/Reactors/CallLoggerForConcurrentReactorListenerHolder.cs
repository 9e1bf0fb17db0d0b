/*
 * Wraps a listener holder so that every call to it is logged and timed, while the wrapped holder
 * does the actual work. Each method follows the same sequence. It logs the method name and its
 * arguments at debug level, starts a Stopwatch and forwards the call. On success it logs the
 * elapsed milliseconds, and the return value where there is one. On failure it logs a warning
 * carrying the exception and rethrows it. The constructor rejects a null holder or logger, so both
 * fields are always set.
 */
using System.Collections.Immutable;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

namespace Eldeza.CadPlatform.Implementation.Reactors;

/// <summary>
/// DebuggerStepThrough makes the debugger step over this wrapper's code instead of stopping inside
/// it.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
public sealed class CallLoggerForConcurrentReactorListenerHolder<TListener> : IConcurrentReactorListenerHolder<TListener>
{
	#region Constructors

	internal CallLoggerForConcurrentReactorListenerHolder(
		[NotNull] IConcurrentReactorListenerHolder<TListener> value,
		[NotNull] ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(value);
		Guard.ThrowIf.Argument.IsNull(logger);

		_logger = logger;
		// __item0 is the wrapped holder that every method forwards to.
		__item0 = value;
	}

	#endregion

	#region Methods

	public void AddListener(TListener listener)
	{
		// The logged name is the wrapped holder's method path, not this proxy's, so log entries
		// read as calls to the holder itself.
		var methodBasePath = "Eldeza.CadPlatform.Implementation.Reactors.ConcurrentReactorListenerHolder<TListener>.AddListener";
		var stringBuilder = new StringBuilder();
		// The listener is formatted through its ToString. A null listener interpolates as empty
		// text, so the entry ends in "= ".
		stringBuilder.Append($"{typeof(TListener)} {nameof(listener)} = {listener} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodBasePath, stringBuilder.ToString());
		var stopWatch = System.Diagnostics.Stopwatch.StartNew();
		try
		{
			__item0.AddListener(listener);
			// The watch is stopped before logging, so the elapsed time covers only the forwarded
			// call.
			stopWatch.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodBasePath, stopWatch.ElapsedMilliseconds);
		}
		catch (Exception exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodBasePath, exception);
			// A bare throw rethrows the same exception with its stack trace, so callers see the
			// holder's failure unchanged after the warning.
			throw;
		}
	}

	public void RemoveListener(TListener listener)
	{
		var methodBasePath = "Eldeza.CadPlatform.Implementation.Reactors.ConcurrentReactorListenerHolder<TListener>.RemoveListener";
		var stringBuilder = new StringBuilder();
		stringBuilder.Append($"{typeof(TListener)} {nameof(listener)} = {listener} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodBasePath, stringBuilder.ToString());
		var stopWatch = System.Diagnostics.Stopwatch.StartNew();
		try
		{
			__item0.RemoveListener(listener);
			stopWatch.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodBasePath, stopWatch.ElapsedMilliseconds);
		}
		catch (Exception exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodBasePath, exception);
			throw;
		}
	}

	public ImmutableArray<TListener> GetListeners()
	{
		var methodBasePath = "Eldeza.CadPlatform.Implementation.Reactors.ConcurrentReactorListenerHolder<TListener>.GetListeners";
		var stringBuilder = new StringBuilder();
		// This method has no parameters, so the builder stays empty and the Arguments value is
		// logged as an empty string.
		_logger.Debug("{MethodName} is called {Arguments}", methodBasePath, stringBuilder.ToString());
		var stopWatch = System.Diagnostics.Stopwatch.StartNew();
		try
		{
			var __result = __item0.GetListeners();
			stopWatch.Stop();
			// The snapshot is logged as a structured value and then returned exactly as received.
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodBasePath, __result, stopWatch.ElapsedMilliseconds);
			return __result;
		}
		catch (Exception exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodBasePath, exception);
			throw;
		}
	}

	public bool NoListeners()
	{
		var methodBasePath = "Eldeza.CadPlatform.Implementation.Reactors.ConcurrentReactorListenerHolder<TListener>.NoListeners";
		var stringBuilder = new StringBuilder();
		_logger.Debug("{MethodName} is called {Arguments}", methodBasePath, stringBuilder.ToString());
		var stopWatch = System.Diagnostics.Stopwatch.StartNew();
		try
		{
			var __result = __item0.NoListeners();
			stopWatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodBasePath, __result, stopWatch.ElapsedMilliseconds);
			return __result;
		}
		catch (Exception exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodBasePath, exception);
			throw;
		}
	}

	#endregion

	#region Fields

	private readonly IConcurrentReactorListenerHolder<TListener> __item0;
	private readonly ILogger _logger;

	#endregion
}
