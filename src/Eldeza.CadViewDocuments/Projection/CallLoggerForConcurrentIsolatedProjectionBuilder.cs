/*
 * Decorates an isolated projection builder so that each BuildWithContouring call is logged around
 * delegation. The vertex and index lists are written into the Debug entry line, and the inner call
 * is timed with a Stopwatch. The returned polyline list is logged with the elapsed time, and
 * failures are logged at Warning and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.Projection;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Logging;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments.Projection;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentIsolatedProjectionBuilder : IConcurrentIsolatedProjectionBuilder
{
    private readonly IConcurrentIsolatedProjectionBuilder __item0; 
    private readonly ILogger _logger; 
    internal CallLoggerForConcurrentIsolatedProjectionBuilder(IConcurrentIsolatedProjectionBuilder __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = __value;
    }
    public ConstantList<Polyline3D> BuildWithContouring(IReadOnlyList<Position3D> vertices, IReadOnlyList<Int32> indices)
    {
        string methodName = "Eldeza.CadViewDocuments.Projection.ConcurrentIsolatedProjectionBuilder.BuildWithContouring";
        var arguments = new StringBuilder();
        // Interpolation uses each list's own ToString; this wrapper does not enumerate the
        // vertices or indices itself.
        arguments.Append($"System.Collections.Generic.IReadOnlyList<Prisarix.Common.ValueObjects.Common.Position3D> vertices = {vertices} ");
        arguments.Append($"System.Collections.Generic.IReadOnlyList<int> indices = {indices} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // No check of indices against the vertex count happens here; both lists reach the
            // inner builder as the same references.
            var result = __item0.BuildWithContouring(vertices, indices);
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
