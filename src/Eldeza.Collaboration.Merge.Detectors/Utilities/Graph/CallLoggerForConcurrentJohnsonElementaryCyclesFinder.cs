/*
 * Wraps another IConcurrentElementaryCyclesFinder and passes each Find call through to it
 * unchanged. Around that call it logs a debug entry before the call, a debug entry with the result
 * and elapsed milliseconds after it, and a warning with the exception if it fails before
 * rethrowing.
 */
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

namespace Eldeza.Collaboration.Merge.Detectors.Utilities.Graph;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentJohnsonElementaryCyclesFinder : IConcurrentElementaryCyclesFinder
{
    private readonly IConcurrentElementaryCyclesFinder _inner;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentJohnsonElementaryCyclesFinder(IConcurrentElementaryCyclesFinder __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        _inner = __value;
    }

    public List<ElementaryCycleNotClosed<T>> Find<T>(ReadOnlyOrientedGraph<T> graph) where T : IEquatable<T>
    {
        const string methodName = "Eldeza.Collaboration.Merge.Detectors.Utilities.Graph.ConcurrentJohnsonElementaryCyclesFinder.Find";
        var arguments = new StringBuilder();
        // The graph is a ref struct and cannot be boxed into a logger argument, so only its type
        // and parameter name are written.
        arguments.Append("Eldeza.Collaboration.Merge.Detectors.Utilities.Graph.ReadOnlyOrientedGraph<T> graph = RefLike type without ToString() method ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();
        try
        {
            var result = _inner.Find(graph);
            // The stopwatch is stopped before logging, so the time reported covers only the inner
            // call.
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            // A bare throw keeps the original stack trace, so callers see the same exception as
            // without the wrapper.
            throw;
        }
    }
}
