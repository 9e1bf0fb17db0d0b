/*
 * Passes CollectGeometry through to a wrapped collector while logging the call. It logs at Debug
 * on entry with the argument text, at Debug on return with the result and elapsed milliseconds,
 * and at Warning on failure before rethrowing the exception. The wrapper keeps no state beyond the
 * inner collector and the logger set at construction, so its results and exceptions come from the
 * inner object.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Threading;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;

namespace Eldeza.CadViewDocuments.Projection;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentDrawingProjectionGeometryCollector : IConcurrentDrawingProjectionGeometryCollector
{
    private readonly IConcurrentDrawingProjectionGeometryCollector __item0; 
    private readonly ILogger _logger; 
    internal CallLoggerForConcurrentDrawingProjectionGeometryCollector(IConcurrentDrawingProjectionGeometryCollector __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = __value;
    }
    public ProjectionGraphicParts CollectGeometry(ViewId viewId, IEnumerable<InstanceId> representationIds, CancellationToken cancellationToken)
    {
        // The logged name is the ConcurrentDrawingProjectionGeometryCollector method, not this
        // wrapper, so log entries read as calls to the wrapped type.
        string methodName = "Eldeza.CadViewDocuments.Projection.ConcurrentDrawingProjectionGeometryCollector.CollectGeometry";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.ViewId viewId = {viewId} ");
        arguments.Append($"System.Collections.Generic.IEnumerable<Eldeza.ModelsRepository.DataProvider.InstanceId> representationIds = {representationIds} ");
        arguments.Append($"System.Threading.CancellationToken cancellationToken = {cancellationToken} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        // Timing starts only after the entry log, so building and writing the argument text are
        // not counted. A call taking 2.7 ms logs as 2, because ElapsedMilliseconds truncates to
        // whole milliseconds.
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var result = __item0.CollectGeometry(viewId, representationIds, cancellationToken);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }
}
