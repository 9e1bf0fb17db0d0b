/*
 * Wraps another IConcurrentGraphicSymbolSelector and forwards its two selection methods to it.
 * Each method builds a debug line from its arguments, times the inner call with a stopwatch, and
 * logs the result with the elapsed milliseconds. On an exception it logs a warning and rethrows it
 * unchanged. The wrapper holds no state beyond the inner selector and the logger, and the two
 * methods do not call each other.
 */
#nullable enable
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Eldeza.CadCommands;
using Eldeza.CadPlatform;
using Eldeza.CadViewDocuments;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Logging;

namespace Eldeza.CadProjectDemo.Commands;

[DebuggerStepThrough]
[global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
internal sealed class CallLoggerForConcurrentGraphicSymbolSelector : IConcurrentGraphicSymbolSelector {
    /// <summary>
    /// The selector that both methods forward to.
    /// </summary>
    private readonly global::Eldeza.CadProjectDemo.Commands.IConcurrentGraphicSymbolSelector __item0;
    private readonly global::Prisarix.Common.Logging.ILogger _logger;

    internal CallLoggerForConcurrentGraphicSymbolSelector(
        global::Eldeza.CadProjectDemo.Commands.IConcurrentGraphicSymbolSelector __value,
        global::Prisarix.Common.Logging.ILogger logger) {
        global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

        _logger = logger;
        __item0 = __value;
    }

    /// <summary>
    /// Returns the inner call's ConstantList as is; the wrapper does not filter or copy the family
    /// ids.
    /// </summary>
    public global::Prisarix.Collections.WriteProtected.Constant.List.ConstantList<global::Eldeza.ModelsRepository.DataProvider.FamilyId> SelectElementGraphicSymbols(global::Eldeza.CadPlatform.CadEnvironment environment, global::Eldeza.CadCommands.ProjectDocumentCommandParameters parameters, string prompt) {
        var methodName = $"{typeof(global::Eldeza.CadProjectDemo.Commands.ConcurrentGraphicSymbolSelector).FullName}.{nameof(global::Eldeza.CadProjectDemo.Commands.ConcurrentGraphicSymbolSelector.SelectElementGraphicSymbols)}";
        var arguments = new StringBuilder();
        // environment is not formatted; a fixed text stands in for it.
        arguments.Append($"{$"{typeof(global::Eldeza.CadPlatform.CadEnvironment).FullName}" + " " + $"{nameof(environment)}"} = RefLike type without {nameof(ToString)}() method ");
        arguments.Append($"{$"{typeof(global::Eldeza.CadCommands.ProjectDocumentCommandParameters).FullName}" + " " + $"{nameof(parameters)}"} = {parameters} ");
        // The type part is the literal 'string', not a full type name. A null prompt formats as an
        // empty value, giving 'string prompt =  '.
        arguments.Append($"{"string" + " " + $"{nameof(prompt)}"} = {prompt} ");
        global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopWatch = System.Diagnostics.Stopwatch.StartNew();
        try {
            // The list is logged as one value through the logger and then returned unchanged.
            var returnValue = __item0.SelectElementGraphicSymbols(environment, parameters, prompt);
            stopWatch.Stop();
            LoggerExtensions.Debug(
                _logger,
                "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                methodName,
                returnValue,
                stopWatch.ElapsedMilliseconds);
            // The same reference is returned that the inner call produced.
            return returnValue;
        }
        catch (Exception exception) {
            LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// The out representation is marked MaybeNullWhen(false), so callers must only use it when the
    /// method returns true.
    /// </summary>
    public bool TrySelectElementGraphicSymbol(global::Eldeza.CadPlatform.CadEnvironment environment, global::Eldeza.CadCommands.ProjectDocumentCommandParameters parameters, string prompt, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out global::Eldeza.CadViewDocuments.ElementGraphicSymbolViewRepresentation graphicSymbolRepresentation) {
        var methodName = $"{typeof(global::Eldeza.CadProjectDemo.Commands.ConcurrentGraphicSymbolSelector).FullName}.{nameof(global::Eldeza.CadProjectDemo.Commands.ConcurrentGraphicSymbolSelector.TrySelectElementGraphicSymbol)}";
        var arguments = new StringBuilder();
        arguments.Append($"{$"{typeof(global::Eldeza.CadPlatform.CadEnvironment).FullName}" + " " + $"{nameof(environment)}"} = RefLike type without {nameof(ToString)}() method ");
        arguments.Append($"{$"{typeof(global::Eldeza.CadCommands.ProjectDocumentCommandParameters).FullName}" + " " + $"{nameof(parameters)}"} = {parameters} ");
        // Arguments are logged the same way as in SelectElementGraphicSymbols, so the two methods'
        // call entries differ only in the method name.
        arguments.Append($"{"string" + " " + $"{nameof(prompt)}"} = {prompt} ");
        global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopWatch = System.Diagnostics.Stopwatch.StartNew();
        try {
            // graphicSymbolRepresentation is assigned by the inner call and passed back untouched;
            // the log records the bool only.
            var returnValue = __item0.TrySelectElementGraphicSymbol(environment, parameters, prompt, out graphicSymbolRepresentation);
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
            // No elapsed time is logged for a failed call; the exception is rethrown with its
            // original stack trace.
            LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
}
