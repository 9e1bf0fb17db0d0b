/*
 * Wraps an IConcurrentJointElementConnectionPointTagEvaluator and logs each call to it without
 * changing its results. Each method writes a Debug entry with the method name and the text form of
 * its arguments. It then times the wrapped call with a Stopwatch and logs the return value and
 * elapsed milliseconds. An exception is logged as a Warning and rethrown, so callers see the same
 * failure the wrapped evaluator raised.
 */
using System;
using System.Diagnostics;
using System.Text;

using Eldeza.Geometry.Axes;
using Eldeza.HVAC.ValueObjects;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.BasicData;

using Prisarix.Common.Logging;

namespace Eldeza.AutomaticTraceRouting.Equipment;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentJointElementConnectionPointTagEvaluator :
	IConcurrentJointElementConnectionPointTagEvaluator
{
	/// <summary>
	/// The evaluator that does the real work; every call is forwarded to it with the same
	/// arguments.
	/// </summary>
	private readonly IConcurrentJointElementConnectionPointTagEvaluator _decorated;
	private readonly ILogger _logger;

	internal CallLoggerForConcurrentJointElementConnectionPointTagEvaluator(
		IConcurrentJointElementConnectionPointTagEvaluator decorated, ILogger logger)
	{
		Guard
			.ThrowIf.Argument.IsNull(decorated);
		Guard
			.ThrowIf.Argument.IsNull(logger);

		_logger = logger;
		_decorated = decorated;
	}

	public bool TryGetTagForFromSide(IEquipment equipment, in JointElement jointElement, out ConnectionPointTag tag)
	{
		// Names the wrapped class, not this proxy, so log entries read as calls on the evaluator
		// itself.
		const string methodName =
			"Eldeza.AutomaticTraceRouting.Equipment.ConcurrentJointElementConnectionPointTagEvaluator.TryGetTagForFromSide";

		var arguments = new StringBuilder();
		// Interpolation uses each value's ToString, and a null equipment becomes empty text here,
		// so the null check is left to the wrapped evaluator.
		arguments.Append($"Eldeza.ModelsRepository.BasicData.IEquipment equipment = {equipment} ");
		arguments.Append($"Eldeza.Geometry.Axes.JointElement jointElement = {jointElement} ");

		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

		var stopwatch = Stopwatch.StartNew();

		try
		{
			// The out tag is filled by the wrapped call and passed straight back; only the boolean
			// result is logged, never the tag.
			var result = _decorated.TryGetTagForFromSide(equipment, in jointElement, out tag);

			stopwatch.Stop();

			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result,
				stopwatch.ElapsedMilliseconds);

			return result;
		}
		catch (Exception exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
			// A bare throw rethrows the same exception with its original stack trace; no elapsed
			// time is logged on this path.
			throw;
		}
	}

	public bool TryGetTagForToSide(IEquipment equipment, in JointElement jointElement, out ConnectionPointTag tag)
	{
		const string methodName =
			"Eldeza.AutomaticTraceRouting.Equipment.ConcurrentJointElementConnectionPointTagEvaluator.TryGetTagForToSide";

		var arguments = new StringBuilder();
		arguments.Append($"Eldeza.ModelsRepository.BasicData.IEquipment equipment = {equipment} ");
		arguments.Append($"Eldeza.Geometry.Axes.JointElement jointElement = {jointElement} ");

		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

		var stopwatch = Stopwatch.StartNew();

		try
		{
			var result = _decorated.TryGetTagForToSide(equipment, in jointElement, out tag);

			stopwatch.Stop();

			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result,
				stopwatch.ElapsedMilliseconds);

			return result;
		}
		catch (Exception exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
			throw;
		}
	}
}
