/*
 * Wraps another layers creator and logs each CreateAllLayers call. It writes the arguments at
 * debug level, times the wrapped call with a Stopwatch, and logs the elapsed milliseconds on
 * success. On any exception it logs a warning and rethrows the exception unchanged. Both
 * dependencies are set once in the constructor and never replaced.
 */
using System;
using System.Diagnostics;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

namespace Eldeza.CadViewEntities.Layers;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentEldezaLayersCreator : IConcurrentEldezaLayersCreator
{
    private readonly IConcurrentEldezaLayersCreator __item0;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentEldezaLayersCreator(IConcurrentEldezaLayersCreator __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        __item0 = __value;
    }

    public void CreateAllLayers(OpenCadObjectService openCadObjectService, CadDatabaseCookie database, bool is2DDocument)
    {
        // The logged method name is that of the wrapped implementation, not of this proxy.
        const string method = "Eldeza.CadViewEntities.Layers.ConcurrentEldezaLayersCreator.CreateAllLayers";

        var argsBuilder = new System.Text.StringBuilder();
        // The service argument is written as fixed text; only the database and the 2D flag are
        // formatted with their values.
        argsBuilder.Append("Prisarix.CadInterop.Services.OpenCadObjectService openCadObjectService = RefLike type without ToString() method ");
        argsBuilder.Append($"Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie database = {database} ");
        argsBuilder.Append($"bool is2DDocument = {is2DDocument} ");
        _logger.Debug("{MethodName} is called {Arguments}", method, argsBuilder.ToString());

        var timeCounter = Stopwatch.StartNew();
        try
        {
            __item0.CreateAllLayers(openCadObjectService, database, is2DDocument);
            // Stop comes before the log so that the logging itself is not timed; when the wrapped
            // call throws, no elapsed time is logged.
            timeCounter.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", method, timeCounter.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", method, ex);
            // A bare throw keeps the original stack trace for the caller.
            throw;
        }
    }
}
