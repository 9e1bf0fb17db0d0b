/*
 * Wraps an IConcurrentJointElementLengthCalculator so that each CalculateLength call logs the
 * joint element and is timed around the wrapped calculator. It then logs either the returned
 * distance with the elapsed milliseconds, or a warning before rethrowing the exception.
 */
using Eldeza.Geometry.Axes;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using Prisarix.Common.ValueObjects.Common;
using System.Diagnostics;

namespace Eldeza.AutomaticTraceRouting.Implementation;

[DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentJointElementLengthCalculator : IConcurrentJointElementLengthCalculator
{
    /// <summary>
    /// The wrapped calculator that receives the forwarded calls.
    /// </summary>
    private readonly IConcurrentJointElementLengthCalculator __item0;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentJointElementLengthCalculator(IConcurrentJointElementLengthCalculator __value,
        ILogger logger)
    {
        Argument.IsNull(__value, nameof(__value));
        Argument.IsNull(logger, nameof(logger));

        _logger = logger;
        __item0 = __value;
    }

    public Distance CalculateLength(in JointElement jointElement)
    {
        var methodName = $"{nameof(Eldeza)}.{nameof(AutomaticTraceRouting)}.{nameof(Implementation)}.{nameof(ConcurrentJointElementLengthCalculator)}.{nameof(CalculateLength)}";
        var logBuilder = new System.Text.StringBuilder();
        logBuilder.Append($"Eldeza.Geometry.Axes.JointElement jointElement = {jointElement} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, logBuilder.ToString());

        var stopwatch = Stopwatch.StartNew();
        try
        {
            // The element arrived by readonly reference and is passed on the same way with in.
            var returnValue = __item0.CalculateLength(in jointElement);

            // Stopped before logging so that the duration covers only the inner call.
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

            return returnValue;
        }
        catch (Exception ex)
        {
            // Logged as a warning, then rethrown with its original stack trace.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }
}
