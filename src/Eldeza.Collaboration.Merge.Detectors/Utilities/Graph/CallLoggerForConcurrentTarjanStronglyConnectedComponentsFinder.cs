/*
 * Decorates an IConcurrentStronglyConnectedComponentsFinder with call logging. Find forwards the
 * graph to the wrapped finder and returns its list unchanged. It logs a debug entry on entry and
 * another with the components and elapsed milliseconds on return. If the inner call throws, it
 * logs a warning carrying the exception and rethrows it.
 */
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

namespace Eldeza.Collaboration.Merge.Detectors.Utilities.Graph;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentTarjanStronglyConnectedComponentsFinder : IConcurrentStronglyConnectedComponentsFinder
{
    private readonly IConcurrentStronglyConnectedComponentsFinder _inner;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentTarjanStronglyConnectedComponentsFinder(IConcurrentStronglyConnectedComponentsFinder __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        _inner = __value;
    }

    public List<StronglyConnectedComponent<T>> Find<T>(ReadOnlyOrientedGraph<T> graph) where T : IEquatable<T>
    {
        const string methodName = "Eldeza.Collaboration.Merge.Detectors.Utilities.Graph.ConcurrentTarjanStronglyConnectedComponentsFinder.Find";
        var arguments = new StringBuilder();
        // A ref struct cannot be boxed into an object argument for the logger, so a fixed text
        // naming the parameter is logged instead of the graph.
        arguments.Append("Eldeza.Collaboration.Merge.Detectors.Utilities.Graph.ReadOnlyOrientedGraph<T> graph = RefLike type without ToString() method ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();
        try
        {
            var result = _inner.Find(graph);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            // Rethrowing with a bare throw preserves the inner stack trace.
            throw;
        }
    }
}
