/*
 * Wraps another IConcurrentAuxiliaryGraphicsFilter and passes each call through to it unchanged.
 * It logs the call and its argument at debug level first, then the result and the elapsed
 * milliseconds, and logs any exception at warning level before rethrowing it. The wrapped filter
 * and the logger are set once in the constructor, and neither may be null.
 */
using Eldeza.CadViewEntities;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

namespace Eldeza.CadViewDocuments.Projection;

[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentAuxiliaryGraphicsFilter : IConcurrentAuxiliaryGraphicsFilter
{
    private readonly IConcurrentAuxiliaryGraphicsFilter __item0;

    private readonly ILogger _logger;

    internal CallLoggerForConcurrentAuxiliaryGraphicsFilter(IConcurrentAuxiliaryGraphicsFilter __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, "__value");
        Guard.ThrowIf.Argument.IsNull(logger, "logger");
        this._logger = logger;
        this.__item0 = __value;
    }

    public bool IsAuxiliaryGraphicsRepresentation(IViewRepresentation viewRepresentation)
    {
        string __func_name = "Eldeza.CadViewDocuments.Projection.ConcurrentAuxiliaryGraphicsFilter.IsAuxiliaryGraphicsRepresentation";
        var __arguments = new System.Text.StringBuilder();
        // The argument goes through string interpolation, so the log shows whatever its ToString
        // yields, and a null argument shows as empty text.
        __arguments.Append($"Eldeza.CadViewEntities.IViewRepresentation viewRepresentation = {viewRepresentation} ");
        _logger.Debug("{MethodName} is called {Arguments}", __func_name, __arguments.ToString());
        var __sw = System.Diagnostics.Stopwatch.StartNew();
        try {
            var __result = this.__item0.IsAuxiliaryGraphicsRepresentation(viewRepresentation);
            __sw.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __func_name, __result, __sw.ElapsedMilliseconds);
            return __result;
        } catch (System.Exception __exception13) {
            _logger.Warning("{MethodName} throws {@Exception}", __func_name, __exception13);
            // A bare throw keeps the original stack trace; on this path no elapsed time is logged.
            throw;
        }
    }
}
