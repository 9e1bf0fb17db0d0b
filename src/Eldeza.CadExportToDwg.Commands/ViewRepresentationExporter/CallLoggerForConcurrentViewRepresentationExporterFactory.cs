/*
 * Wraps another exporter factory and logs each Create call at debug level, with its arguments and
 * the elapsed milliseconds. If the inner call throws, it logs a warning and rethrows the same
 * exception. The environment argument and the result are logged as fixed text rather than their
 * values.
 */
using System;
using System.Diagnostics;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;
using System.Text;
using Eldeza.CadPlatform;
using Eldeza.Container;
using Eldeza.CadExportToDwg.Commands.WorldDraw;

namespace Eldeza.CadExportToDwg.Commands.ViewRepresentationExporter;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentViewRepresentationExporterFactory : IConcurrentViewRepresentationExporterFactory
{
    private readonly IConcurrentViewRepresentationExporterFactory __item0;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentViewRepresentationExporterFactory(IConcurrentViewRepresentationExporterFactory __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, "__value");
        Guard.ThrowIf.Argument.IsNull(logger, "logger");
        _logger = logger;
        this.__item0 = __value;
    }

    public ViewRepresentationExporter Create(ILifetime lifetime, CadEnvironment cadEnvironment)
    {
        const string MethodName = "Eldeza.CadExportToDwg.Commands.ViewRepresentationExporter.ConcurrentViewRepresentationExporterFactory.Create";
        StringBuilder builder = new StringBuilder();
        builder.Append($"Eldeza.Container.ILifetime lifetime = {lifetime} ");
        // The environment is written as fixed text, so its contents never appear in the log.
        builder.Append("Eldeza.CadPlatform.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
        _logger.Debug("{MethodName} is called {Arguments}", MethodName, builder.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            ViewRepresentationExporter result = __item0.Create(lifetime, cadEnvironment);
            // The stopwatch stops before logging, so the reported time covers only the inner
            // Create call.
            stopwatch.Stop();
            // The result is a ref struct and cannot be passed as an object log argument, so fixed
            // text is logged in its place.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, "RefLike type without ToString() method", stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exc)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, exc);
            // A bare throw keeps the original stack trace after the warning is logged.
            throw;
        }
    }
}
