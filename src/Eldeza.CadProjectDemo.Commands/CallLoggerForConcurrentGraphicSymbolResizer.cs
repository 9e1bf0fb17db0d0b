/*
 * Wraps another IConcurrentGraphicSymbolResizer and forwards SelectAndResizeGraphicSymbols to it.
 * The arguments are logged at debug level first. After the call returns, an entry with only the
 * elapsed milliseconds is written, since the method returns nothing. If the call throws, a warning
 * with the exception is written and the exception rethrown.
 */
#nullable enable
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.CadCommands;
using Eldeza.CadPlatform;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.Logging;

namespace Eldeza.CadProjectDemo.Commands;

[DebuggerStepThrough]
[global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
internal sealed class CallLoggerForConcurrentGraphicSymbolResizer : IConcurrentGraphicSymbolResizer {
    /// <summary>
    /// The resizer that does the selection and resizing.
    /// </summary>
    private readonly global::Eldeza.CadProjectDemo.Commands.IConcurrentGraphicSymbolResizer __item0;
    private readonly global::Prisarix.Common.Logging.ILogger _logger;

    internal CallLoggerForConcurrentGraphicSymbolResizer(
        global::Eldeza.CadProjectDemo.Commands.IConcurrentGraphicSymbolResizer __value,
        global::Prisarix.Common.Logging.ILogger logger) {
        global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

        _logger = logger;
        __item0 = __value;
    }

    /// <summary>
    /// Nothing is returned, so any effect happens inside the inner call and the log can only
    /// confirm that the call ended and how long it took.
    /// </summary>
    public void SelectAndResizeGraphicSymbols(global::Eldeza.CadPlatform.CadEnvironment environment, global::Eldeza.CadCommands.ProjectDocumentCommandParameters projectDocumentCommandParameters, global::Eldeza.CadProjectDemo.Commands.GraphicSymbolResizeParameters resizeParameters) {
        var methodName = $"{typeof(global::Eldeza.CadProjectDemo.Commands.ConcurrentGraphicSymbolResizer).FullName}.{nameof(global::Eldeza.CadProjectDemo.Commands.ConcurrentGraphicSymbolResizer.SelectAndResizeGraphicSymbols)}";
        var arguments = new StringBuilder();
        // environment is replaced by a fixed text. The two parameter objects are formatted through
        // their ToString.
        arguments.Append($"{$"{typeof(global::Eldeza.CadPlatform.CadEnvironment).FullName}" + " " + $"{nameof(environment)}"} = RefLike type without {nameof(ToString)}() method ");
        arguments.Append($"{$"{typeof(global::Eldeza.CadCommands.ProjectDocumentCommandParameters).FullName}" + " " + $"{nameof(projectDocumentCommandParameters)}"} = {projectDocumentCommandParameters} ");
        arguments.Append($"{$"{typeof(global::Eldeza.CadProjectDemo.Commands.GraphicSymbolResizeParameters).FullName}" + " " + $"{nameof(resizeParameters)}"} = {resizeParameters} ");
        global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopWatch = System.Diagnostics.Stopwatch.StartNew();
        try {
            {
                // The inner block only scopes the call and its completion log; the return inside
                // it ends the method after logging.
                __item0.SelectAndResizeGraphicSymbols(environment, projectDocumentCommandParameters, resizeParameters);
                stopWatch.Stop();
                // This message has no ReturnValue placeholder, unlike the methods that return a
                // value.
                LoggerExtensions.Debug(
                    _logger,
                    "{MethodName} returns for {ElapsedTime} ms",
                    methodName,
                    stopWatch.ElapsedMilliseconds);
                return;
            }
        }
        catch (Exception exception) {
            // The exception is logged at warning level, then rethrown as is; the stopwatch is not
            // read on this path.
            LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
}
