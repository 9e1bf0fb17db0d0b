/*
 * Wraps an IConcurrentJointElementSelector with call logging around SelectDistinctByGeometry. The
 * input list is written to a debug entry, and the call is forwarded to the wrapped selector and
 * timed. The resulting list is then logged with the elapsed milliseconds. An exception from the
 * inner selector is logged as a warning and rethrown unchanged.
 */
using Eldeza.Geometry.Axes;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System.Collections.Generic;
using System.Diagnostics;

namespace Eldeza.AutomaticTraceRouting.Implementation;

[DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentJointElementSelector : IConcurrentJointElementSelector
{
    /// <summary>
    /// The selector that receives the forwarded calls and produces the result.
    /// </summary>
    private readonly IConcurrentJointElementSelector __item0;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentJointElementSelector(IConcurrentJointElementSelector __value,
        ILogger logger)
    {
        Argument.IsNull(__value, nameof(__value));
        Argument.IsNull(logger, nameof(logger));

        _logger = logger;
        __item0 = __value;
    }

    public ConstantList<JointElement> SelectDistinctByGeometry(IReadOnlyList<JointElement> jointElements)
    {
        var methodName = $"{nameof(Eldeza)}.{nameof(AutomaticTraceRouting)}.{nameof(Implementation)}.{nameof(ConcurrentJointElementSelector)}.{nameof(SelectDistinctByGeometry)}";
        var logBuilder = new System.Text.StringBuilder();
        // The list is formatted with its own ToString, so what appears in the entry depends on the
        // list type passed in.
        logBuilder.Append($"System.Collections.Generic.IReadOnlyList<Eldeza.Geometry.Axes.JointElement> jointElements = {jointElements} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, logBuilder.ToString());

        var stopwatch = Stopwatch.StartNew();
        try
        {
            var returnValue = __item0.SelectDistinctByGeometry(jointElements);

            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

            return returnValue;
        }
        catch (Exception ex)
        {
            // A bare throw keeps the original stack trace for the caller.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }
}
