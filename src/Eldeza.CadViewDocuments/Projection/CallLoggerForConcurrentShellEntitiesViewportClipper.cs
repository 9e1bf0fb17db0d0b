/*
 * Wraps a viewport clipper so each Clip call is logged. The graphic parts, culling parameters and
 * token are logged on entry at Debug, the clipped parts and elapsed milliseconds on return, and
 * any exception at Warning before rethrow. The clipped result comes solely from the inner clipper.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Threading;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

namespace Eldeza.CadViewDocuments.Projection;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentShellEntitiesViewportClipper : IConcurrentShellEntitiesViewportClipper
{
    private readonly IConcurrentShellEntitiesViewportClipper __item0; 
    private readonly ILogger _logger; 
    internal CallLoggerForConcurrentShellEntitiesViewportClipper(IConcurrentShellEntitiesViewportClipper __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = __value;
    }
    public ProjectionGraphicParts Clip(ProjectionGraphicParts graphicParts, ViewportCullingParameters cullingParameters, CancellationToken cancellationToken)
    {
        string methodName = "Eldeza.CadViewDocuments.Projection.ConcurrentShellEntitiesViewportClipper.Clip";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.CadViewDocuments.Projection.ProjectionGraphicParts graphicParts = {graphicParts} ");
        // Each appended segment ends in a space, so the three parameter texts come out separated
        // on one line in the entry log.
        arguments.Append($"Eldeza.CadViewDocuments.Projection.ViewportCullingParameters cullingParameters = {cullingParameters} ");
        arguments.Append($"System.Threading.CancellationToken cancellationToken = {cancellationToken} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // The token is only passed on; the wrapper checks it neither before nor after the
            // call, so cancellation takes effect only if the inner clipper observes it.
            var result = __item0.Clip(graphicParts, cullingParameters, cancellationToken);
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
