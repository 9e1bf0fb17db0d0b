/*
 * Wraps another IConcurrentProductInstanceHighlighter and forwards HighlightProductInstancesOnView
 * to it. The arguments are logged at debug level before the call, and the elapsed milliseconds
 * after it, since the method returns nothing. If the call throws, a warning with the exception is
 * written and the exception rethrown.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using Eldeza.CadCommands;
using Eldeza.CadPlatform;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;

namespace Eldeza.CadProjectDemo.Commands;

[DebuggerStepThrough]
[global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
internal sealed class CallLoggerForConcurrentProductInstanceHighlighter : IConcurrentProductInstanceHighlighter {
    /// <summary>
    /// The highlighter that performs the highlighting.
    /// </summary>
    private readonly global::Eldeza.CadProjectDemo.Commands.IConcurrentProductInstanceHighlighter __item0;
    private readonly global::Prisarix.Common.Logging.ILogger _logger;

    internal CallLoggerForConcurrentProductInstanceHighlighter(
        global::Eldeza.CadProjectDemo.Commands.IConcurrentProductInstanceHighlighter __value,
        global::Prisarix.Common.Logging.ILogger logger) {
        global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

        _logger = logger;
        __item0 = __value;
    }

    /// <summary>
    /// productInstanceIds is passed to the inner call as the same sequence object the caller gave.
    /// </summary>
    public void HighlightProductInstancesOnView(global::Eldeza.CadPlatform.CadEnvironment cadEnvironment, global::Eldeza.CadCommands.ProjectDocumentCommandParameters parameters, global::System.Collections.Generic.IEnumerable<global::Eldeza.ModelsRepository.DataProvider.ProductInstanceId> productInstanceIds) {
        var methodName = $"{typeof(global::Eldeza.CadProjectDemo.Commands.ConcurrentProductInstanceHighlighter).FullName}.{nameof(global::Eldeza.CadProjectDemo.Commands.ConcurrentProductInstanceHighlighter.HighlightProductInstancesOnView)}";
        var arguments = new StringBuilder();
        arguments.Append($"{$"{typeof(global::Eldeza.CadPlatform.CadEnvironment).FullName}" + " " + $"{nameof(cadEnvironment)}"} = RefLike type without {nameof(ToString)}() method ");
        arguments.Append($"{$"{typeof(global::Eldeza.CadCommands.ProjectDocumentCommandParameters).FullName}" + " " + $"{nameof(parameters)}"} = {parameters} ");
        // The sequence is formatted through its ToString only; the wrapper does not iterate it.
        // How the ids are enumerated is left to the inner call.
        arguments.Append($"{"System.Collections.Generic.IEnumerable<Eldeza.ModelsRepository.DataProvider.ProductInstanceId>" + " " + $"{nameof(productInstanceIds)}"} = {productInstanceIds} ");
        global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopWatch = System.Diagnostics.Stopwatch.StartNew();
        try {
            {
                // The braces only scope the call and its completion log; return ends the method
                // right after the entry is written.
                __item0.HighlightProductInstancesOnView(cadEnvironment, parameters, productInstanceIds);
                stopWatch.Stop();
                LoggerExtensions.Debug(
                    _logger,
                    "{MethodName} returns for {ElapsedTime} ms",
                    methodName,
                    stopWatch.ElapsedMilliseconds);
                return;
            }
        }
        catch (Exception exception) {
            // The failure entry holds the exception but no timing, and the bare throw keeps the
            // original stack trace.
            LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
}
