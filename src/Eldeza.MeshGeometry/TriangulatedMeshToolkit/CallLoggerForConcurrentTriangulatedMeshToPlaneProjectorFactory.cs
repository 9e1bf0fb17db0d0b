/*
 * Wraps a projector factory so each Create call is logged. The call is logged at debug level on
 * entry, timed, and logged again with its result and elapsed milliseconds. If the call throws, the
 * exception is logged as a warning and rethrown unchanged.
 */
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using Prisarix.Common.ValueObjects.Common;
using System.Diagnostics;
using System.Text;

namespace Eldeza.MeshGeometry.TriangulatedMeshToolkit;

[DebuggerStepThrough]
[global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
public sealed class CallLoggerForConcurrentTriangulatedMeshToPlaneProjectorFactory : IConcurrentTriangulatedMeshToPlaneProjectorFactory
{
    private readonly IConcurrentTriangulatedMeshToPlaneProjectorFactory _decorated;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentTriangulatedMeshToPlaneProjectorFactory(IConcurrentTriangulatedMeshToPlaneProjectorFactory decorated, ILogger logger)
    {
        ThrowIf.Argument.IsNull(decorated);
        ThrowIf.Argument.IsNull(logger);

        _logger    = logger;
        _decorated = decorated;
    }

    public ITriangulatedMeshToPlaneProjector Create()
    {
        // The logged name is a fixed string, not the runtime type of _decorated.
        var methodName = "Eldeza.MeshGeometry.TriangulatedMeshToolkit.ConcurrentTriangulatedMeshToPlaneProjectorFactory.Create";
        // Create takes no parameters, so the logged argument text is always empty.
        var arguments  = new StringBuilder();

        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();

        try
        {
            var result = _decorated.Create();
            // The stopwatch stops before logging, so the elapsed time covers only the decorated
            // call.
            stopwatch.Stop();

            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);

            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            // A bare throw keeps the original stack trace for callers.
            throw;
        }
    }
}
