/*
 * Logs calls to an IRepositoryFileSelector and forwards them to a wrapped instance.
 * TryGetRepositoryFile writes a Debug entry with the initial directory, then times the wrapped
 * call. It logs the boolean result and the elapsed milliseconds, or logs a Warning and rethrows
 * the same exception if that span fails.
 */
namespace Eldeza.ImportToProject.Visualization;

[System.Diagnostics.DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClass]
internal sealed class CallLoggerForRepositoryFileSelector : global::Eldeza.ImportToProject.Visualization.IRepositoryFileSelector
{
    /// <summary>
    /// The selector that does the actual work; the proxy adds only logging and timing.
    /// </summary>
    private readonly global::Eldeza.ImportToProject.Visualization.IRepositoryFileSelector @__item0;
    private readonly global::Prisarix.Common.Logging.ILogger _logger;
    // Methods
    internal CallLoggerForRepositoryFileSelector(global::Eldeza.ImportToProject.Visualization.IRepositoryFileSelector @__value, global::Prisarix.Common.Logging.ILogger logger)
    {
        _ = global::Guard.ThrowIf.Argument.IsNull(@__value, "__value");
        _ = global::Guard.ThrowIf.Argument.IsNull(logger, "logger");
        this._logger = logger;
        this.@__item0 = @__value;
    }
    public global::System.Boolean TryGetRepositoryFile(global::System.String initialDirectory, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out global::System.String repositoryFileName)
    {
        global::System.String methodName;
        methodName = "Eldeza.ImportToProject.Visualization.RepositoryFileSelector.TryGetRepositoryFile";
        var arguments = default(global::System.Text.StringBuilder);
        arguments = new global::System.Text.StringBuilder();
        // A null initialDirectory is interpolated as an empty string and is still passed on
        // unchanged.
        _ = arguments.Append($"string initialDirectory = {initialDirectory} ");
        _ = global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = default(global::System.Diagnostics.Stopwatch);
        stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var result = default(global::System.Boolean);
            // The out parameter is written directly by the wrapped call into the caller's
            // variable; the proxy neither reads nor logs it.
            result = this.@__item0.TryGetRepositoryFile(initialDirectory, out repositoryFileName);
            stopwatch.Stop();
            // Only the boolean result is logged, not the selected file name. Under
            // MaybeNullWhen(false), a false result means repositoryFileName may be null.
            _ = global::Prisarix.Common.Logging.LoggerExtensions.Debug(this._logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (global::System.Exception exception)
        {
            _ = global::Prisarix.Common.Logging.LoggerExtensions.Warning(this._logger, "{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
}
