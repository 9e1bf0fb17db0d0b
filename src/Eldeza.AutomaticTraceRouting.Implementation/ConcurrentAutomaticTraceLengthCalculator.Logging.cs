/*
 * Wraps an IConcurrentAutomaticTraceLengthCalculator so that each CalculateLength call is logged
 * at debug level with the route's text. The call is then forwarded and timed, and its distance is
 * logged with the elapsed milliseconds. If the inner call throws, the exception is logged as a
 * warning and rethrown unchanged.
 */
using Eldeza.AutomaticTraceRouting.DataDefinition;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using Prisarix.Common.ValueObjects.Common;
using System.Diagnostics;

namespace Eldeza.AutomaticTraceRouting.Implementation;

[DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentAutomaticTraceLengthCalculator : IConcurrentAutomaticTraceLengthCalculator
{
    /// <summary>
    /// The wrapped calculator that computes the actual length; each call is delegated to it.
    /// </summary>
    private readonly IConcurrentAutomaticTraceLengthCalculator __item0;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentAutomaticTraceLengthCalculator(IConcurrentAutomaticTraceLengthCalculator __value,
        ILogger logger)
    {
        Argument.IsNull(__value, nameof(__value));
        Argument.IsNull(logger, nameof(logger));

        _logger = logger;
        __item0 = __value;
    }

    public Distance CalculateLength(AutomaticTraceRoute traceRoute)
    {
        var methodName = $"{nameof(Eldeza)}.{nameof(AutomaticTraceRouting)}.{nameof(Implementation)}.{nameof(ConcurrentAutomaticTraceLengthCalculator)}.{nameof(CalculateLength)}";
        var logBuilder = new System.Text.StringBuilder();
        // The argument text is built on every call, before the logger is asked to write anything.
        logBuilder.Append($"Eldeza.AutomaticTraceRouting.DataDefinition.AutomaticTraceRoute traceRoute = {traceRoute} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, logBuilder.ToString());

        var stopwatch = Stopwatch.StartNew();
        try
        {
            var returnValue = __item0.CalculateLength(traceRoute);

            // Stopping the stopwatch before the log call keeps logging time out of the reported
            // duration.
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

            return returnValue;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            // A bare throw keeps the original stack trace for the caller.
            throw;
        }
    }
}
