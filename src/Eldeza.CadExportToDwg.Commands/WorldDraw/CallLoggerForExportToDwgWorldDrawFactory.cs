/*
 * Wraps another world-draw factory and logs each Create call at debug level, with both arguments,
 * the returned world draw and the elapsed milliseconds. If the inner call throws, it logs a
 * warning and rethrows.
 */
using System;
using System.Diagnostics;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;
using Eldeza.ModelsRepository.DataProvider;
using System.Text;
using Eldeza.CadViewEntities;
using Eldeza.CadExportToDwg.Commands.ExportInfrastructure;

namespace Eldeza.CadExportToDwg.Commands.WorldDraw;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForExportToDwgWorldDrawFactory : IExportToDwgWorldDrawFactory
{
    private readonly IExportToDwgWorldDrawFactory __item0;
    private readonly ILogger _logger;

    internal CallLoggerForExportToDwgWorldDrawFactory(IExportToDwgWorldDrawFactory __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        this.__item0 = __value;
    }

    public IGiWorldDraw Create(InstanceId topInstanceId, IExportToDwgReportCollector reportCollector)
    {
        const string MethodName = "Eldeza.CadExportToDwg.Commands.WorldDraw.ExportToDwgWorldDrawFactory.Create";
        StringBuilder builder = new StringBuilder();
        // The instance id and report collector are written into the message through their ToString
        // results.
        builder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId topInstanceId = {topInstanceId} ");
        builder.Append($"Eldeza.CadExportToDwg.Commands.ExportInfrastructure.IExportToDwgReportCollector reportCollector = {reportCollector} ");
        _logger.Debug("{MethodName} is called {Arguments}", MethodName, builder.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            // The inner factory does the work; this class only adds logging around the call.
            IGiWorldDraw worldDraw = __item0.Create(topInstanceId, reportCollector);
            stopwatch.Stop();
            // Unlike the view exporter's logger, the real result is logged here, because
            // IGiWorldDraw is an interface and can be passed as an object.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, worldDraw, stopwatch.ElapsedMilliseconds);
            return worldDraw;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
            // A bare throw rethrows the original exception with its stack trace.
            throw;
        }
    }
}
