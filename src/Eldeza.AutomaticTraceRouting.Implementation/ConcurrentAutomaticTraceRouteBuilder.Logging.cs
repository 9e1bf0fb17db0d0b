/*
 * Wraps an IConcurrentAutomaticTraceRouteBuilder with call logging. TryBuildRoute writes its three
 * inputs to a debug entry and forwards to the wrapped builder. It then logs the boolean outcome
 * with the elapsed milliseconds, or logs a warning and rethrows if the inner call throws. The out
 * route and the return value are exactly those produced by the wrapped builder.
 */
using Eldeza.AutomaticTraceRouting.DataDefinition;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using Prisarix.Common.ValueObjects.Common;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.AutomaticTraceRouting.Implementation;

[DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentAutomaticTraceRouteBuilder : IConcurrentAutomaticTraceRouteBuilder
{
    /// <summary>
    /// The inner builder that produces the real result; calls are only forwarded to it.
    /// </summary>
    private readonly IConcurrentAutomaticTraceRouteBuilder __item0;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentAutomaticTraceRouteBuilder(IConcurrentAutomaticTraceRouteBuilder __value,
        ILogger logger)
    {
        Argument.IsNull(__value, nameof(__value));
        Argument.IsNull(logger, nameof(logger));

        _logger = logger;
        __item0 = __value;
    }

    public bool TryBuildRoute(AutomaticTraceRouteTerminalConnections terminalConnections,
        in JointElementsSequence jointElementsSequence,
        ConstantDictionary<IConnectionPoint, ProductId> availableStraightElementProducts,
        [NotNullWhen(true)] out AutomaticTraceRoute traceRoute)
    {
        // Name of the wrapped implementation, not of this wrapper, used as the MethodName property
        // in each log entry for this call.
        var methodName = $"{nameof(Eldeza)}.{nameof(AutomaticTraceRouting)}.{nameof(Implementation)}.{nameof(ConcurrentAutomaticTraceRouteBuilder)}.{nameof(TryBuildRoute)}";
        var logBuilder = new System.Text.StringBuilder();
        logBuilder.Append($"Eldeza.AutomaticTraceRouting.DataDefinition.AutomaticTraceRouteTerminalConnections terminalConnections = {terminalConnections} ");
        logBuilder.Append($"Eldeza.AutomaticTraceRouting.Implementation.JointElementsSequence jointElementsSequence = {jointElementsSequence} ");
        logBuilder.Append($"Prisarix.Collections.WriteProtected.Constant.Dictionary.ConstantDictionary<Eldeza.ModelsRepository.BasicData.IConnectionPoint, Eldeza.ModelsRepository.DataProvider.ProductId> availableStraightElementProducts = {availableStraightElementProducts} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, logBuilder.ToString());

        var stopwatch = Stopwatch.StartNew();
        try
        {
            // The sequence struct is forwarded by readonly reference with in, and traceRoute is
            // assigned by the inner call itself.
            var returnValue = __item0.TryBuildRoute(terminalConnections, in jointElementsSequence, availableStraightElementProducts, out traceRoute);

            stopwatch.Stop();
            // Only the boolean is logged; the route placed in traceRoute is not part of the entry.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

            return returnValue;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }
}
