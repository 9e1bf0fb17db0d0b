/*
 * Wraps another IConcurrentBlanketObjectsChecker and forwards each call to it unchanged. Around
 * each call it writes a debug entry with the arguments, then a debug entry with the result and
 * elapsed milliseconds, or a warning with the exception if the call throws. Every answer comes
 * from the wrapped instance.
 */
#nullable enable
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;

namespace Eldeza.CadProjectDemo.Commands;

[DebuggerStepThrough]
[global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
internal sealed class CallLoggerForConcurrentBlanketObjectsChecker :
    global::Eldeza.CadProjectDemo.Commands.IConcurrentBlanketObjectsChecker {
    /// <summary>
    /// The instance every call is forwarded to; the wrapper never changes its answers.
    /// </summary>
    private readonly global::Eldeza.CadProjectDemo.Commands.IConcurrentBlanketObjectsChecker __item0;
    private readonly global::Prisarix.Common.Logging.ILogger _logger;

    internal CallLoggerForConcurrentBlanketObjectsChecker(
        global::Eldeza.CadProjectDemo.Commands.IConcurrentBlanketObjectsChecker __value,
        global::Prisarix.Common.Logging.ILogger logger) {
        // Both dependencies go through the null guard before either field is assigned.
        global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

        _logger = logger;
        __item0 = __value;
    }

    public bool IsInstanceHiddenOnViewByBlanketObject(global::Eldeza.ModelsRepository.DataProvider.ProductInstanceId productInstanceId, global::Eldeza.ModelsRepository.DataProvider.ViewId viewId) {
        // The name comes from the ConcurrentBlanketObjectsChecker type, so entries carry that name
        // whatever implementation __item0 really is.
        var methodName = $"{typeof(global::Eldeza.CadProjectDemo.Commands.ConcurrentBlanketObjectsChecker).FullName}.{nameof(global::Eldeza.CadProjectDemo.Commands.ConcurrentBlanketObjectsChecker.IsInstanceHiddenOnViewByBlanketObject)}";
        var arguments = new StringBuilder();
        // Each argument is appended as 'FullTypeName name = value ' with a trailing space. The
        // string is built before the Debug call, whether or not debug output is written.
        arguments.Append($"{$"{typeof(global::Eldeza.ModelsRepository.DataProvider.ProductInstanceId).FullName}" + " " + $"{nameof(productInstanceId)}"} = {productInstanceId} ");
        arguments.Append($"{$"{typeof(global::Eldeza.ModelsRepository.DataProvider.ViewId).FullName}" + " " + $"{nameof(viewId)}"} = {viewId} ");
        global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopWatch = System.Diagnostics.Stopwatch.StartNew();
        try {
            var returnValue = __item0.IsInstanceHiddenOnViewByBlanketObject(productInstanceId, viewId);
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
            // The failure entry has no elapsed time, and the bare throw rethrows the original
            // exception with its stack trace intact.
            LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
}
