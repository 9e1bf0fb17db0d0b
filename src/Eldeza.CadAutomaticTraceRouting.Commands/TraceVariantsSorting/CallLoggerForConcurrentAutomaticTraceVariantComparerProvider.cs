/*
 * Wraps a comparer provider and logs each GetComparer call. Before the call it logs the arguments,
 * and afterwards the returned comparer and the elapsed milliseconds. If the inner call throws, it
 * logs a warning instead.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Text;
using Eldeza.CadAutomaticTraceRouting.Commands.TraceVariantByMetricComparers;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

namespace Eldeza.CadAutomaticTraceRouting.Commands.TraceVariantsSorting;

/// <summary>
///     Logs calls of <see cref="IConcurrentAutomaticTraceVariantComparerProvider"/>.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentAutomaticTraceVariantComparerProvider : IConcurrentAutomaticTraceVariantComparerProvider
{
	private readonly IConcurrentAutomaticTraceVariantComparerProvider _inner;
	private readonly ILogger _logger;

	/// <summary>
	///     Initializes a new instance of the <see cref="CallLoggerForConcurrentAutomaticTraceVariantComparerProvider"/> class.
	/// </summary>
	/// <param name="inner">Decorated comparer provider.</param>
	/// <param name="logger">Logger.</param>
	internal CallLoggerForConcurrentAutomaticTraceVariantComparerProvider(IConcurrentAutomaticTraceVariantComparerProvider inner, ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(inner);
		Guard.ThrowIf.Argument.IsNull(logger);

		_logger = logger;
		_inner = inner;
	}

	/// <inheritdoc />
	public IComparer GetComparer(AutomaticTraceVariantMetric metric, SortingOrder sortingOrder)
	{
		// The logged method name refers to the concrete provider type, not to this wrapper.
		const string methodName = "Eldeza.CadAutomaticTraceRouting.Commands.TraceVariantsSorting.ConcurrentAutomaticTraceVariantComparerProvider.GetComparer";

		// Each argument is rendered as its full type name, parameter name and value, each followed
		// by a trailing space.
		var arguments = new StringBuilder();
		arguments.Append($"Eldeza.CadAutomaticTraceRouting.Commands.TraceVariantByMetricComparers.AutomaticTraceVariantMetric metric = {metric} ");
		arguments.Append($"Eldeza.CadAutomaticTraceRouting.Commands.TraceVariantsSorting.SortingOrder sortingOrder = {sortingOrder} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

		// Only the inner call is timed; the debug logging before it is not counted in the reported
		// time.
		var stopwatch = Stopwatch.StartNew();
		try
		{
			var result = _inner.GetComparer(metric, sortingOrder);
			stopwatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
			return result;
		}
		catch (Exception exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
			// A bare throw rethrows the original exception with its stack trace, so the logging
			// here does not swallow the failure.
			throw;
		}
	}
}
