/*
 * Logs calls to an IReimportStrategyRequester and forwards them to a wrapped instance.
 * TryRequestReimportStrategyMap writes a Debug entry with its roots argument, then times the
 * wrapped call. It logs the returned map and the elapsed milliseconds, or logs a Warning and
 * rethrows the same exception if that span fails.
 */
namespace Eldeza.ImportToProject.Visualization;

[System.Diagnostics.DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClass]
internal sealed class CallLoggerForReimportStrategyRequester : global::Eldeza.Cloning.Data.IReimportStrategyRequester
{
    /// <summary>
    /// The requester that does the actual work; the proxy adds only logging and timing.
    /// </summary>
    private readonly global::Eldeza.Cloning.Data.IReimportStrategyRequester @__item0;
    private readonly global::Prisarix.Common.Logging.ILogger _logger;
    // Methods
    internal CallLoggerForReimportStrategyRequester(global::Eldeza.Cloning.Data.IReimportStrategyRequester @__value, global::Prisarix.Common.Logging.ILogger logger)
    {
        // Both checks run before either field is assigned.
        _ = global::Guard.ThrowIf.Argument.IsNull(@__value, "__value");
        _ = global::Guard.ThrowIf.Argument.IsNull(logger, "logger");
        this._logger = logger;
        this.@__item0 = @__value;
    }
    public global::Eldeza.Cloning.Data.ReimportStrategyMap TryRequestReimportStrategyMap(global::Prisarix.Collections.WriteProtected.Constant.List.ConstantList<global::Eldeza.Cloning.Data.ImportedObjectRelationsTreeNodeWithConflicts> roots)
    {
        global::System.String methodName;
        // The logged name is this literal, which names ReimportStrategyRequester rather than this
        // proxy.
        methodName = "Eldeza.ImportToProject.Visualization.ReimportStrategyRequester.TryRequestReimportStrategyMap";
        var arguments = default(global::System.Text.StringBuilder);
        arguments = new global::System.Text.StringBuilder();
        // The roots list is rendered through its ToString inside the argument text; the list
        // itself is passed unchanged to the wrapped call.
        _ = arguments.Append($"Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.Cloning.Data.ImportedObjectRelationsTreeNodeWithConflicts> roots = {roots} ");
        _ = global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = default(global::System.Diagnostics.Stopwatch);
        stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var result = default(global::Eldeza.Cloning.Data.ReimportStrategyMap);
            // Whatever the wrapped requester returns, including a null, is logged and returned as
            // is; the proxy does not inspect it.
            result = this.@__item0.TryRequestReimportStrategyMap(roots);
            stopwatch.Stop();
            _ = global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (global::System.Exception exception)
        {
            _ = global::Prisarix.Common.Logging.LoggerExtensions.Warning(this._logger, "{MethodName} throws {@Exception}", methodName, exception);
            // A bare throw keeps the original stack trace; no return entry or duration is logged
            // for a failed call.
            throw;
        }
    }
}
