/*
 * Wraps another trace drawing data builder and logs each BuildDrawingData call around it. The call
 * and its argument are logged at Debug level, then the inner call is timed. On success the return
 * value and elapsed milliseconds are logged at Debug level. On failure a Warning with the
 * exception is logged and the exception is rethrown unchanged.
 */
using System.Diagnostics;
using System.Text;
using Eldeza.AutomaticTraceRouting.BasicData;
using Eldeza.AutomaticTraceRouting.DataDefinition;
using Eldeza.Interceptors;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Logging;

namespace Eldeza.AutomaticTraceRouting.DataBuilding;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentAutomaticTraceDrawingDataBuilder : IConcurrentAutomaticTraceDrawingDataBuilder
{
    /// <summary>
    /// The logged method name is fixed text and does not change with the runtime type of the
    /// wrapped builder.
    /// </summary>
    private const string TraceMethodName =
        "Eldeza.AutomaticTraceRouting.DataBuilding.ConcurrentAutomaticTraceDrawingDataBuilder.BuildDrawingData";

    private readonly IConcurrentAutomaticTraceDrawingDataBuilder _other;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentAutomaticTraceDrawingDataBuilder(IConcurrentAutomaticTraceDrawingDataBuilder other,
        ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(other);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        _other = other;
    }

    public ConstantList<AutomaticTraceDrawingDataBuildResult> BuildDrawingData(
        ConstantList<AutomaticTraceRoute> traceRoutes)
    {
        var arguments = new StringBuilder();
        // The route list is written through string interpolation, so the log shows whatever its
        // ToString produces.
        arguments.Append($"Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.AutomaticTraceRouting.DataDefinition.AutomaticTraceRoute> traceRoutes = {traceRoutes} ");

        _logger.Debug("{MethodName} is called {Arguments}",
            TraceMethodName,
            arguments.ToString());

        // The timer starts after the call log is written, so the logging time is not included in
        // the measurement.
        var stopwatch = Stopwatch.StartNew();

        try
        {
            ConstantList<AutomaticTraceDrawingDataBuildResult> returnValue = _other.BuildDrawingData(traceRoutes);

            // The timer stops before the result is logged, so the reported milliseconds cover only
            // the inner call.
            stopwatch.Stop();

            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                TraceMethodName, returnValue, stopwatch.ElapsedMilliseconds);

            return returnValue;
        }
        catch (Exception exception)
        {
            // On failure no elapsed time is logged; `throw;` keeps the original stack trace for
            // callers.
            _logger.Warning("{MethodName} throws {@Exception}", TraceMethodName, exception);
            throw;
        }
    }
}
