/*
 * Wraps an IConcurrentTemplateConfigurationTreeItemValidator so each DoesFamilyFilterHaveErrors
 * call is logged without changing its outcome. A debug entry with the argument is written before
 * the call, and a debug entry with the result and elapsed milliseconds after it. On an exception,
 * a warning is written and the exception is rethrown. The wrapped instance does all the
 * validation, and its out error passes straight through.
 */
using Prisarix.Common.Logging;
using Eldeza.Interceptors;
using System.Diagnostics;
using System.Text;

namespace Eldeza.TemplateConfigurationTreeView.Items.ErrorProviders;

#pragma warning disable
#nullable disable
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentTemplateConfigurationTreeItemValidator
    : IConcurrentTemplateConfigurationTreeItemValidator
{
    private readonly IConcurrentTemplateConfigurationTreeItemValidator __item0;
    private readonly ILogger _logger;
    /// <summary>
    /// Both arguments are checked for null before any field is set, so a constructed proxy always
    /// has a target and a logger.
    /// </summary>
    internal CallLoggerForConcurrentTemplateConfigurationTreeItemValidator(IConcurrentTemplateConfigurationTreeItemValidator __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull<IConcurrentTemplateConfigurationTreeItemValidator>(__value, "__value");
        Guard.ThrowIf.Argument.IsNull<ILogger>(logger, "logger");
        _logger = logger;
        __item0 = __value;
    }
    public bool DoesFamilyFilterHaveErrors(TemplateConfigurationFamilyFilterItem familyFilterItem, out string error)
    {
        // This is fixed text naming the wrapped implementation's method. It is not derived from
        // the target's type at run time.
        var __methodname = "Eldeza.TemplateConfigurationTreeView.Items.ErrorProviders.ConcurrentTemplateConfigurationTreeItemValidator.DoesFamilyFilterHaveErrors";
        var __args = new StringBuilder();
        __args.Append($"Eldeza.TemplateConfigurationTreeView.Items.TemplateConfigurationFamilyFilterItem familyFilterItem = {familyFilterItem} ");
        _logger.Debug<string, string>("{MethodName} is called {Arguments}", __methodname, __args.ToString());
        var __timer = Stopwatch.StartNew();
        try
        {
            var ____result = __item0.DoesFamilyFilterHaveErrors(familyFilterItem, out error);
            __timer.Stop();
            _logger.Debug<string, bool, long>("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodname, ____result, __timer.ElapsedMilliseconds);
            return ____result;
        }
        catch (global::System.Exception ex)
        {
            // The exception is logged as a warning and then rethrown with throw; so callers get
            // the original exception and stack trace. No return entry is logged on this path.
            _logger.Warning<string, global::System.Exception>("{MethodName} throws {@Exception}", __methodname, ex);
            throw;
        }
    }
}
#pragma warning restore
