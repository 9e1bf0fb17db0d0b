/*
 * Wraps another IConcurrentUIAutomationSettingsProvider and forwards Provide to it. Each call is
 * logged at debug level, and a successful call also logs its result and elapsed time. When the
 * inner call throws, a warning with the exception is logged and the exception is rethrown. The
 * wrapped provider and the logger are set once in the constructor and must not be null.
 */
using System;
using System.Text;
using Eldeza.Infrastructure.Model.Automation;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.Infrastructure.Implementation.Automation;
[System.Diagnostics.DebuggerStepThroughAttribute()]
[global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
public sealed class CallLoggerForConcurrentUIAutomationSettingsProvider : global::Eldeza.Infrastructure.Model.Automation.IConcurrentUIAutomationSettingsProvider
{
    private readonly global::Eldeza.Infrastructure.Model.Automation.IConcurrentUIAutomationSettingsProvider __item0;

    private readonly ILogger _logger;

    internal CallLoggerForConcurrentUIAutomationSettingsProvider(global::Eldeza.Infrastructure.Model.Automation.IConcurrentUIAutomationSettingsProvider __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = __value;
    }

    public Eldeza.Infrastructure.Model.Automation.UIAutomationSettings Provide()
    {
        const string methodName = "Eldeza.Infrastructure.Implementation.Automation.ConcurrentUIAutomationSettingsProvider.Provide";
        var methodArgumentsStringBuilder = new StringBuilder();
        // Provide takes no arguments, so nothing is appended to the builder before its text is
        // logged.
        _logger.Debug("{MethodName} is called {Arguments}", methodName, methodArgumentsStringBuilder.ToString());
        var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __result = __item0.Provide();
            // The stopwatch is stopped before logging, so the reported milliseconds cover only the
            // inner call.
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch(global::System.Exception __ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
            // A bare throw rethrows the same exception with its original stack trace.
            throw;
        }
    }
}
