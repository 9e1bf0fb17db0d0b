/*
 * Wraps another IConcurrentBuildProjectionParametersProvider and forwards
 * TryGetParametersFromDatabase to it. It logs the arguments at debug level before the call, then
 * the bool result with elapsed milliseconds, or a warning carrying the exception if the inner call
 * throws. The out parameter flows straight from the inner call to the caller. The wrapper holds
 * only the inner instance and the logger.
 */
#nullable enable
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Common.Logging;

namespace Eldeza.CadProjectDemo.Commands;

[DebuggerStepThrough]
[global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
internal sealed class CallLoggerForConcurrentBuildProjectionParametersProvider :
    global::Eldeza.CadProjectDemo.Commands.IConcurrentBuildProjectionParametersProvider {
    /// <summary>
    /// Receives every call; the wrapper decides nothing itself.
    /// </summary>
    private readonly global::Eldeza.CadProjectDemo.Commands.IConcurrentBuildProjectionParametersProvider __item0;
    private readonly global::Prisarix.Common.Logging.ILogger _logger;

    internal CallLoggerForConcurrentBuildProjectionParametersProvider(
        global::Eldeza.CadProjectDemo.Commands.IConcurrentBuildProjectionParametersProvider __value,
        global::Prisarix.Common.Logging.ILogger logger) {
        global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

        _logger = logger;
        __item0 = __value;
    }

    public bool TryGetParametersFromDatabase(global::Prisarix.CadInterop.Services.OpenCadObjectService openCadObjectService, global::Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie cadDatabaseCookie, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out global::Eldeza.CadProjectDemo.Commands.BuildProjectionParameters projectionParameters) {
        var methodName = $"{typeof(global::Eldeza.CadProjectDemo.Commands.ConcurrentBuildProjectionParametersProvider).FullName}.{nameof(global::Eldeza.CadProjectDemo.Commands.ConcurrentBuildProjectionParametersProvider.TryGetParametersFromDatabase)}";
        var arguments = new StringBuilder();
        // The openCadObjectService value is never formatted; a fixed text stands in its place.
        // cadDatabaseCookie, on the next line, is formatted through its ToString.
        arguments.Append($"{$"{typeof(global::Prisarix.CadInterop.Services.OpenCadObjectService).FullName}" + " " + $"{nameof(openCadObjectService)}"} = RefLike type without {nameof(ToString)}() method ");
        arguments.Append($"{$"{typeof(global::Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie).FullName}" + " " + $"{nameof(cadDatabaseCookie)}"} = {cadDatabaseCookie} ");
        global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopWatch = System.Diagnostics.Stopwatch.StartNew();
        try {
            // projectionParameters is assigned directly by the inner call, so on a false result it
            // holds whatever the inner implementation left there. Only the bool reaches the log,
            // never the parameters.
            var returnValue = __item0.TryGetParametersFromDatabase(openCadObjectService, cadDatabaseCookie, out projectionParameters);
            stopWatch.Stop();
            LoggerExtensions.Debug(
                _logger,
                "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                methodName,
                returnValue,
                stopWatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (Exception exception) {
            // The exception is logged, then rethrown with the bare throw, so callers see the same
            // exception and stack trace. No elapsed time is logged on this path.
            LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
}
