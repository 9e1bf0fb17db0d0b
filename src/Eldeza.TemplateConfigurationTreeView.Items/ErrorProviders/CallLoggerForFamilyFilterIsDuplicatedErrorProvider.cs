/*
 * Logging proxy for a family filter error provider. The constructor takes one object and casts it
 * to both interfaces the proxy exposes, and DoesTreeItemHaveError forwards to it through the
 * generic tree item interface. Around that call it logs a debug entry with the tree item's string
 * form, then a debug entry with the boolean result and the elapsed whole milliseconds. If the call
 * fails, it logs a warning and rethrows.
 */
using Prisarix.Common.Logging;
using Eldeza.Interceptors;
using Eldeza.TemplateConfigurationTreeView.ErrorProviders;
using System.Diagnostics;
using System.Text;

namespace Eldeza.TemplateConfigurationTreeView.Items.ErrorProviders;

#pragma warning disable
#nullable disable
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForFamilyFilterIsDuplicatedErrorProvider
    : ITemplateConfigurationFamilyFilterErrorProvider, ITemplateConfigurationTreeItemErrorProvider<TemplateConfigurationFamilyFilterItem>
{
    private readonly ITemplateConfigurationFamilyFilterErrorProvider __item0;
    private readonly ITemplateConfigurationTreeItemErrorProvider<TemplateConfigurationFamilyFilterItem> __item1;
    private readonly ILogger _logger;
    /// <summary>
    /// The value is typed as object so one instance can fill both interface fields. A value that
    /// lacks either interface makes its cast throw InvalidCastException here rather than on first
    /// use.
    /// </summary>
    internal CallLoggerForFamilyFilterIsDuplicatedErrorProvider(object __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, "__value");
        Guard.ThrowIf.Argument.IsNull(logger, "logger");
        _logger = logger;
        __item0 = (ITemplateConfigurationFamilyFilterErrorProvider)__value;
        __item1 = (ITemplateConfigurationTreeItemErrorProvider<TemplateConfigurationFamilyFilterItem>)__value;
    }
    public bool DoesTreeItemHaveError(TemplateConfigurationFamilyFilterItem treeItem, out string error)
    {
        var __methodname = "Eldeza.TemplateConfigurationTreeView.Items.ErrorProviders.FamilyFilterIsDuplicatedErrorProvider.DoesTreeItemHaveError";
        var __args = new StringBuilder();
        // Interpolating a null treeItem leaves the text after the equals sign empty instead of
        // throwing, so the call entry is logged before the wrapped provider sees the argument.
        __args.Append($"Eldeza.TemplateConfigurationTreeView.Items.TemplateConfigurationFamilyFilterItem treeItem = {treeItem} ");
        _logger.Debug<string, string>("{MethodName} is called {Arguments}", __methodname, __args.ToString());
        var __timer = Stopwatch.StartNew();
        try
        {
            var ____result = __item1.DoesTreeItemHaveError(treeItem, out error);
            __timer.Stop();
            _logger.Debug<string, bool, long>("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodname, ____result, __timer.ElapsedMilliseconds);
            return ____result;
        }
        catch (global::System.Exception ex)
        {
            _logger.Warning<string, global::System.Exception>("{MethodName} throws {@Exception}", __methodname, ex);
            throw;
        }
    }
}
#pragma warning restore
