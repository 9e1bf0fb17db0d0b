/*
 * Logs calls on one object that serves both as a projection builder and as a scene mesh converter.
 * The constructor casts the single untyped argument to each interface. Build is forwarded through
 * the builder view and BuildScene through the converter view. Each method writes a Debug entry
 * line, times the inner call, writes a Debug line with the result and elapsed milliseconds, and
 * logs a Warning before rethrowing any exception. Both methods take the same
 * ProjectionGraphicParts, and this wrapper does not order or relate the two calls.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Threading;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Projection;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Common.Logging;
using Prisarix.Common.ValueObjects.Geometry.Projection;

namespace Eldeza.CadViewDocuments.Projection;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentProjectionBuilder : IConcurrentProjectionBuilder, IConcurrentSceneMeshConverter
{
    private readonly IConcurrentProjectionBuilder __item0; 
    private readonly IConcurrentSceneMeshConverter __item1; 
    private readonly ILogger _logger; 
    /// <summary>
    /// Passing an object that implements only one of the two interfaces fails at the matching cast
    /// with InvalidCastException.
    /// </summary>
    internal CallLoggerForConcurrentProjectionBuilder(Object __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = (IConcurrentProjectionBuilder)__value;
        __item1 = (IConcurrentSceneMeshConverter)__value;
    }
    public ConstantDictionary<InstanceId, ProjectionWithPrecision> Build(ProjectionGraphicParts graphicParts, CancellationToken cancellationToken)
    {
        string methodName = "Eldeza.CadViewDocuments.Projection.ConcurrentProjectionBuilder.Build";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.CadViewDocuments.Projection.ProjectionGraphicParts graphicParts = {graphicParts} ");
        arguments.Append($"System.Threading.CancellationToken cancellationToken = {cancellationToken} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // The returned dictionary, keyed by instance id, goes back to the caller as the same
            // object the builder produced.
            var result = __item0.Build(graphicParts, cancellationToken);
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
    public Scene BuildScene(ProjectionGraphicParts graphicParts)
    {
        string methodName = "Eldeza.CadViewDocuments.Projection.ConcurrentProjectionBuilder.BuildScene";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.CadViewDocuments.Projection.ProjectionGraphicParts graphicParts = {graphicParts} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // BuildScene takes no token, so it cannot be cancelled through this wrapper; only
            // Build forwards one.
            var result = __item1.BuildScene(graphicParts);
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
