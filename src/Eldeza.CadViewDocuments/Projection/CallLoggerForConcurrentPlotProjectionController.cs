/*
 * Logs calls on one object that acts both as a plot projection controller and as a projection
 * awaiter. The constructor takes that object untyped and keeps it under both interfaces.
 * WaitProjectionAndGetProvider goes through the awaiter view, while StartProjectionBuild and
 * EndProjectionPlot go through the controller view. Each method logs entry at Debug, times the
 * inner call, logs completion at Debug and logs failures at Warning before rethrowing; the two
 * void methods log only the elapsed time on return. The order of starting a build, waiting and
 * ending a plot is left to the wrapped object.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.Projection;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Projection;
using Prisarix.Common.Logging;

namespace Eldeza.CadViewDocuments.Projection;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentPlotProjectionController : IConcurrentPlotProjectionController, IConcurrentPlotProjectionAwaiter
{
    private readonly IConcurrentPlotProjectionAwaiter __item0; 
    private readonly IConcurrentPlotProjectionController __item1; 
    private readonly ILogger _logger; 
    /// <summary>
    /// __value must implement both interfaces, or the casts below throw InvalidCastException. That
    /// happens after the logger field is already set but before construction completes.
    /// </summary>
    internal CallLoggerForConcurrentPlotProjectionController(Object __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = (IConcurrentPlotProjectionAwaiter)__value;
        // Both fields refer to the same instance, so state changed through the controller calls is
        // the state seen by the awaiter call.
        __item1 = (IConcurrentPlotProjectionController)__value;
    }
    public IConcurrentProjectionProvider WaitProjectionAndGetProvider(ViewId viewId)
    {
        string methodName = "Eldeza.CadViewDocuments.Projection.ConcurrentPlotProjectionController.WaitProjectionAndGetProvider";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.ViewId viewId = {viewId} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // The wait happens inside the timed region, so the logged milliseconds include any
            // time the awaiter spends waiting for the projection.
            var result = __item0.WaitProjectionAndGetProvider(viewId);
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
    public void StartProjectionBuild(ViewId plottedViewId)
    {
        string methodName = "Eldeza.CadViewDocuments.Projection.ConcurrentPlotProjectionController.StartProjectionBuild";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.ViewId plottedViewId = {plottedViewId} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            __item1.StartProjectionBuild(plottedViewId);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }
    public void EndProjectionPlot()
    {
        string methodName = "Eldeza.CadViewDocuments.Projection.ConcurrentPlotProjectionController.EndProjectionPlot";
        var arguments = new StringBuilder();
        // With no arguments the builder stays empty, so the entry line ends with an empty
        // Arguments value.
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            __item1.EndProjectionPlot();
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }
}
