/*
 * Wraps a bounding-box calculator so that every CalculateBoundingBox2D call is logged with its
 * view representation and token, timed, and logged again with the returned 2D box. Exceptions are
 * logged at Warning and rethrown unchanged.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Threading;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.Projection;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments.Projection;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForProjectionBoundingBoxCalculator : IProjectionBoundingBoxCalculator
{
    private readonly IProjectionBoundingBoxCalculator __item0; 
    private readonly ILogger _logger; 
    /// <summary>
    /// The logger is stored before the wrapped calculator, but both arguments pass the null guard
    /// first.
    /// </summary>
    internal CallLoggerForProjectionBoundingBoxCalculator(IProjectionBoundingBoxCalculator __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = __value;
    }
    public BoundingBox2D CalculateBoundingBox2D(IViewRepresentation viewRepresentation, CancellationToken cancellationToken)
    {
        string methodName = "Eldeza.CadViewDocuments.Projection.ProjectionBoundingBoxCalculator.CalculateBoundingBox2D";
        var arguments = new StringBuilder();
        // viewRepresentation is an interface, so the logged text is the ToString of whatever
        // implementation is passed.
        arguments.Append($"Eldeza.CadViewEntities.IViewRepresentation viewRepresentation = {viewRepresentation} ");
        arguments.Append($"System.Threading.CancellationToken cancellationToken = {cancellationToken} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var result = __item0.CalculateBoundingBox2D(viewRepresentation, cancellationToken);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception ex)
        {
            // The elapsed time of a failed calculation is not logged; the stopwatch is left
            // running and discarded.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }
}
