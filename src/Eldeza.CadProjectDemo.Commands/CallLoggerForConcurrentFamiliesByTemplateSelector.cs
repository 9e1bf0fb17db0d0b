/*
 * Wraps another IConcurrentFamiliesByTemplateSelector and forwards both selection methods to it.
 * Each method logs its arguments at debug level, calls the inner instance with the same arguments
 * and the same out variable, and then logs the bool result with the elapsed milliseconds. If the
 * inner call throws, a warning with the exception is logged and the exception is rethrown
 * unchanged. Neither method depends on the other, and the wrapper keeps no per-call state.
 */
#nullable enable
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.CadPlatform;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.Logging;

namespace Eldeza.CadProjectDemo.Commands;

[DebuggerStepThrough]
[global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
internal sealed class CallLoggerForConcurrentFamiliesByTemplateSelector : IConcurrentFamiliesByTemplateSelector {
    /// <summary>
    /// The selector that does the selection; the wrapper only adds logging around it.
    /// </summary>
    private readonly global::Eldeza.CadProjectDemo.Commands.IConcurrentFamiliesByTemplateSelector __item0;
    private readonly global::Prisarix.Common.Logging.ILogger _logger;

    internal CallLoggerForConcurrentFamiliesByTemplateSelector(
        global::Eldeza.CadProjectDemo.Commands.IConcurrentFamiliesByTemplateSelector __value,
        global::Prisarix.Common.Logging.ILogger logger) {
        // Both dependencies are checked by the null guard before being stored.
        global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

        _logger = logger;
        __item0 = __value;
    }

    public bool TrySelectFamiliesByViewTemplate(global::Prisarix.CadInterop.Objects.Primitives.SelectionSetManagerCookie selectionSetManager, global::Eldeza.CadPlatform.CadEnvironment environment, out global::Eldeza.CadProjectDemo.Commands.FamiliesByTemplateSelectionResult result) {
        // The logged name uses the ConcurrentFamiliesByTemplateSelector type and this method's
        // name. Example: the type's full name, then '.TrySelectFamiliesByViewTemplate'.
        var methodName = $"{typeof(global::Eldeza.CadProjectDemo.Commands.ConcurrentFamiliesByTemplateSelector).FullName}.{nameof(global::Eldeza.CadProjectDemo.Commands.ConcurrentFamiliesByTemplateSelector.TrySelectFamiliesByViewTemplate)}";
        var arguments = new StringBuilder();
        arguments.Append($"{$"{typeof(global::Prisarix.CadInterop.Objects.Primitives.SelectionSetManagerCookie).FullName}" + " " + $"{nameof(selectionSetManager)}"} = {selectionSetManager} ");
        // environment is not formatted; a fixed text takes its place. selectionSetManager on the
        // line before is formatted through ToString.
        arguments.Append($"{$"{typeof(global::Eldeza.CadPlatform.CadEnvironment).FullName}" + " " + $"{nameof(environment)}"} = RefLike type without {nameof(ToString)}() method ");
        global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopWatch = System.Diagnostics.Stopwatch.StartNew();
        try {
            // result is filled in directly by the inner call, and the wrapper returns without
            // reading it, so only the bool shows in the log.
            var returnValue = __item0.TrySelectFamiliesByViewTemplate(selectionSetManager, environment, out result);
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
            // The warning carries the exception object itself, and the bare throw keeps the
            // original stack trace.
            LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    public bool TrySelectFamiliesByAnyTemplate(global::Prisarix.CadInterop.Objects.Primitives.SelectionSetManagerCookie selectionSetManager, global::Eldeza.CadPlatform.CadEnvironment environment, out global::Eldeza.CadProjectDemo.Commands.FamiliesByTemplateSelectionResult result) {
        // Same pattern as the view-template method. Only the forwarded member and the logged name
        // differ, so entries from the two methods can be told apart by name.
        var methodName = $"{typeof(global::Eldeza.CadProjectDemo.Commands.ConcurrentFamiliesByTemplateSelector).FullName}.{nameof(global::Eldeza.CadProjectDemo.Commands.ConcurrentFamiliesByTemplateSelector.TrySelectFamiliesByAnyTemplate)}";
        var arguments = new StringBuilder();
        arguments.Append($"{$"{typeof(global::Prisarix.CadInterop.Objects.Primitives.SelectionSetManagerCookie).FullName}" + " " + $"{nameof(selectionSetManager)}"} = {selectionSetManager} ");
        arguments.Append($"{$"{typeof(global::Eldeza.CadPlatform.CadEnvironment).FullName}" + " " + $"{nameof(environment)}"} = RefLike type without {nameof(ToString)}() method ");
        global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopWatch = System.Diagnostics.Stopwatch.StartNew();
        try {
            // The out result again comes only from the inner call; on a false return the wrapper
            // leaves it as the inner call set it.
            var returnValue = __item0.TrySelectFamiliesByAnyTemplate(selectionSetManager, environment, out result);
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
