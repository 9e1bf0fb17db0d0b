/*
 * Logs each Project call made on a wrapped hidden-line-removal projector and returns its result
 * unchanged. The entry is written at Debug with the scene, view direction and token rendered
 * through their ToString, and the inner call is timed. The result and elapsed milliseconds are
 * then logged at Debug, and any exception is logged at Warning and rethrown.
 */
using System;
using System.Diagnostics;
using System.Numerics;
using System.Text;
using System.Threading;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;
using Prisarix.Common.ValueObjects.Geometry.Projection;

namespace Eldeza.CadViewDocuments.Projection;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentHiddenLineRemovalProjector : IConcurrentHiddenLineRemovalProjector
{
    private readonly IConcurrentHiddenLineRemovalProjector __item0; 
    private readonly ILogger _logger; 
    internal CallLoggerForConcurrentHiddenLineRemovalProjector(IConcurrentHiddenLineRemovalProjector __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = __value;
    }
    /// <summary>
    /// viewDirection is not normalized or checked here; the Vector3 reaches the inner projector
    /// exactly as given.
    /// </summary>
    public ProjectionResult Project(Scene scene, Vector3 viewDirection, CancellationToken cancellationToken)
    {
        string methodName = "Eldeza.CadViewDocuments.Projection.ConcurrentHiddenLineRemovalProjector.Project";
        var arguments = new StringBuilder();
        arguments.Append($"Prisarix.Common.ValueObjects.Geometry.Projection.Scene scene = {scene} ");
        arguments.Append($"System.Numerics.Vector3 viewDirection = {viewDirection} ");
        arguments.Append($"System.Threading.CancellationToken cancellationToken = {cancellationToken} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var result = __item0.Project(scene, viewDirection, cancellationToken);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception ex)
        {
            // The catch covers every exception type, including cancellation through the token, so
            // a cancelled projection is also logged at Warning. throw; keeps the original stack
            // trace.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }
}
