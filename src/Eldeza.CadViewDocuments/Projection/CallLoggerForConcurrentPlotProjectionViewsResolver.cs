/*
 * Wraps a views resolver so that each ResolveViewsNeedingProjection call is logged on entry and on
 * return with the elapsed milliseconds. Any exception is logged at Warning and rethrown, and the
 * returned view list passes through unchanged.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Logging;

namespace Eldeza.CadViewDocuments.Projection;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentPlotProjectionViewsResolver : IConcurrentPlotProjectionViewsResolver
{
    private readonly IConcurrentPlotProjectionViewsResolver __item0; 
    private readonly ILogger _logger; 
    internal CallLoggerForConcurrentPlotProjectionViewsResolver(IConcurrentPlotProjectionViewsResolver __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = __value;
    }
    /// <summary>
    /// The plotted view id is logged by its ToString. The result list is passed to the logger as an
    /// object, so how its contents appear depends on how the logger renders it.
    /// </summary>
    public ConstantList<ViewId> ResolveViewsNeedingProjection(ViewId plottedViewId)
    {
        string methodName = "Eldeza.CadViewDocuments.Projection.ConcurrentPlotProjectionViewsResolver.ResolveViewsNeedingProjection";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.ViewId plottedViewId = {plottedViewId} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var result = __item0.ResolveViewsNeedingProjection(plottedViewId);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception ex)
        {
            // Only the failing call's name and exception are logged; elapsed time is not recorded
            // on this path.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }
}
