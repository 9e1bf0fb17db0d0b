/*
 * Wraps another usage provider and forwards IsUsedBySibling to it unchanged. Around the call it
 * logs at Debug level twice: once with the method name and arguments, then with the result and
 * elapsed milliseconds. If the call throws, it logs the exception at Warning level and rethrows
 * it. The only state is the inner provider and the logger, both fixed at construction.
 */
#nullable enable

using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using Eldeza.IfcMapping.Visualization.Implementation.TreeItems;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using PrisarixGeneratedGuard = Prisarix.Common.Guard;
using PrisarixGeneratedParameterlessGuard = Prisarix.Common.Guard;

namespace Eldeza.IfcMapping.Visualization.Implementation.TreeItems;

/// <summary>
/// The debugger steps over these members and goes straight into the inner provider.
/// </summary>
[global::System.Diagnostics.DebuggerStepThroughAttribute()]
[global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
internal sealed class CallLoggerForConcurrentIfcObjectClassUsageProvider : IConcurrentIfcObjectClassUsageProvider
{
    /// <summary>
    /// Inner provider that does the real work; every call is forwarded to it.
    /// </summary>
    private readonly IConcurrentIfcObjectClassUsageProvider __item0;
    private readonly ILogger _logger;
    internal CallLoggerForConcurrentIfcObjectClassUsageProvider(IConcurrentIfcObjectClassUsageProvider __value, ILogger logger)
    {
        // Both arguments are checked before either field is set, so a null throws before any
        // half-built proxy exists.
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = (IConcurrentIfcObjectClassUsageProvider)__value;
    }

    public bool IsUsedBySibling(global::Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfileClassTranslationRuleTreeItem owner, global::Eldeza.ModelsRepository.DataProvider.IfcObjectClass objectClass)
    {
        // The logged name is the inner class's method, so log lines read as if they came from the
        // real provider.
        var methodName = "Eldeza.IfcMapping.Visualization.Implementation.TreeItems.ConcurrentIfcObjectClassUsageProvider.IsUsedBySibling";
        var arguments = new System.Text.StringBuilder();
        // Each argument is formatted with its ToString; a null argument interpolates as empty
        // text.
        arguments.Append($"Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfileClassTranslationRuleTreeItem owner = {owner} ");
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.IfcObjectClass objectClass = {objectClass} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        // Timing starts after the argument text is built, so only the inner call is measured.
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var result = __item0.IsUsedBySibling(owner, objectClass);
            stopwatch.Stop();
            // ElapsedMilliseconds is a whole number, so a call shorter than one millisecond logs
            // 0.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            // A bare throw keeps the original stack trace; the stopwatch is never stopped or
            // reported on this path.
            throw;
        }
    }
}
