/*
 * Wraps another IConcurrentSpaceDwgViewBlacklistChecker and forwards its two exclusion checks to
 * it. Each check logs the view id and product instance id at debug level, then calls the inner
 * checker with them in the same order. It then logs the bool answer with elapsed milliseconds, or
 * logs a warning and rethrows if the inner check throws. The checks are independent, and the
 * wrapper keeps nothing between calls.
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
internal sealed class CallLoggerForConcurrentSpaceDwgViewBlacklistChecker :
    global::Eldeza.CadProjectDemo.Commands.IConcurrentSpaceDwgViewBlacklistChecker {
    /// <summary>
    /// The checker that decides every exclusion; the wrapper never changes its answer.
    /// </summary>
    private readonly global::Eldeza.CadProjectDemo.Commands.IConcurrentSpaceDwgViewBlacklistChecker __item0;
    private readonly global::Prisarix.Common.Logging.ILogger _logger;

    internal CallLoggerForConcurrentSpaceDwgViewBlacklistChecker(
        global::Eldeza.CadProjectDemo.Commands.IConcurrentSpaceDwgViewBlacklistChecker __value,
        global::Prisarix.Common.Logging.ILogger logger) {
        // Both dependencies pass the null guard before either field is set.
        global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

        _logger = logger;
        __item0 = __value;
    }

    /// <summary>
    /// Takes viewId first, then productInstanceId, the reverse of the blanket-object checker, and
    /// forwards them in that same order.
    /// </summary>
    public bool IsProductInstanceExcludedFromApplyingLeadersByViewTemplates(global::Eldeza.ModelsRepository.DataProvider.ViewId viewId, global::Eldeza.ModelsRepository.DataProvider.ProductInstanceId productInstanceId) {
        // The logged name is built from the ConcurrentSpaceDwgViewBlacklistChecker type, whatever
        // the wrapped instance's real type is.
        var methodName = $"{typeof(global::Eldeza.CadProjectDemo.Commands.ConcurrentSpaceDwgViewBlacklistChecker).FullName}.{nameof(global::Eldeza.CadProjectDemo.Commands.ConcurrentSpaceDwgViewBlacklistChecker.IsProductInstanceExcludedFromApplyingLeadersByViewTemplates)}";
        var arguments = new StringBuilder();
        arguments.Append($"{$"{typeof(global::Eldeza.ModelsRepository.DataProvider.ViewId).FullName}" + " " + $"{nameof(viewId)}"} = {viewId} ");
        arguments.Append($"{$"{typeof(global::Eldeza.ModelsRepository.DataProvider.ProductInstanceId).FullName}" + " " + $"{nameof(productInstanceId)}"} = {productInstanceId} ");
        global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopWatch = System.Diagnostics.Stopwatch.StartNew();
        try {
            // Both ids are formatted through ToString in the call entry, so the log shows their
            // values as well as their type names.
            var returnValue = __item0.IsProductInstanceExcludedFromApplyingLeadersByViewTemplates(viewId, productInstanceId);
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
            // The exception is logged as an object and rethrown with a bare throw, so callers see
            // the original stack trace.
            LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// Same shape as the leader check. Only the inner member called and the logged name differ, so
    /// the two checks can be told apart in the log.
    /// </summary>
    public bool IsProductInstanceExcludedFromApplyingGraphicSymbolByViewTemplates(global::Eldeza.ModelsRepository.DataProvider.ViewId viewId, global::Eldeza.ModelsRepository.DataProvider.ProductInstanceId productInstanceId) {
        // Example entry start: the checker type's full name, then
        // '.IsProductInstanceExcludedFromApplyingGraphicSymbolByViewTemplates is called'.
        var methodName = $"{typeof(global::Eldeza.CadProjectDemo.Commands.ConcurrentSpaceDwgViewBlacklistChecker).FullName}.{nameof(global::Eldeza.CadProjectDemo.Commands.ConcurrentSpaceDwgViewBlacklistChecker.IsProductInstanceExcludedFromApplyingGraphicSymbolByViewTemplates)}";
        var arguments = new StringBuilder();
        arguments.Append($"{$"{typeof(global::Eldeza.ModelsRepository.DataProvider.ViewId).FullName}" + " " + $"{nameof(viewId)}"} = {viewId} ");
        arguments.Append($"{$"{typeof(global::Eldeza.ModelsRepository.DataProvider.ProductInstanceId).FullName}" + " " + $"{nameof(productInstanceId)}"} = {productInstanceId} ");
        global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopWatch = System.Diagnostics.Stopwatch.StartNew();
        try {
            // The answer comes only from the inner checker and is logged before being returned
            // unchanged.
            var returnValue = __item0.IsProductInstanceExcludedFromApplyingGraphicSymbolByViewTemplates(viewId, productInstanceId);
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
            LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
}
