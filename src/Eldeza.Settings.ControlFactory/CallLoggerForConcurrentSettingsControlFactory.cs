/*
 * Wraps another IConcurrentSettingsControlFactory and logs each CreateControl call around it: the
 * argument at Debug before delegating, then the returned control with elapsed milliseconds at
 * Debug, or the exception at Warning before rethrowing it.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Windows.Controls;
using Eldeza.Interceptors;
using Eldeza.Settings.Representation;
using Prisarix.Common.Logging;

namespace Eldeza.Settings.ControlFactory;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentSettingsControlFactory : IConcurrentSettingsControlFactory
{
    private readonly IConcurrentSettingsControlFactory __item0;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentSettingsControlFactory(IConcurrentSettingsControlFactory __value,
        ILogger logger)
    {
        // Both dependencies must be non-null, or construction fails.
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        __item0 = __value;
    }

    public UserControl CreateControl(ISettingsTreeBranchViewModel viewModel)
    {
        var methodName = "Eldeza.Settings.ControlFactory.ConcurrentSettingsControlFactory.CreateControl";
        var stringBuilder = new StringBuilder();
        // The argument text comes from the view model's ToString; null checking is left to the
        // wrapped factory.
        _ = stringBuilder.Append($"Eldeza.Settings.Representation.ISettingsTreeBranchViewModel viewModel = {viewModel} ");
        var arguments = stringBuilder.ToString();
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);
        // Timing starts after the call is logged, so only the wrapped call is measured.
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var returnValue = __item0.CreateControl(viewModel);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue,
                stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            // A bare throw keeps the original stack trace; failures log no elapsed time.
            throw;
        }
    }
}
