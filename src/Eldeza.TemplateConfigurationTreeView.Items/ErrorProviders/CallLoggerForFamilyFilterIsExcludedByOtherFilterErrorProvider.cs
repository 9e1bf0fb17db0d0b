/*
 * Wraps a family filter error provider so DoesTreeItemHaveError is traced in the log without
 * changing its result. It logs the call, the boolean returned with its duration in whole
 * milliseconds, and any exception, which is logged as a warning and rethrown unchanged. The single
 * constructor argument is cast to both implemented interfaces and kept in two fields that refer to
 * the same object.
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
internal sealed class CallLoggerForFamilyFilterIsExcludedByOtherFilterErrorProvider
    : ITemplateConfigurationFamilyFilterErrorProvider,
      ITemplateConfigurationTreeItemErrorProvider<TemplateConfigurationFamilyFilterItem>
{
    private readonly ITemplateConfigurationFamilyFilterErrorProvider __item0;
    private readonly ITemplateConfigurationTreeItemErrorProvider<TemplateConfigurationFamilyFilterItem> __item1;
    private readonly ILogger _logger;
    internal CallLoggerForFamilyFilterIsExcludedByOtherFilterErrorProvider(object __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, "__value");
        Guard.ThrowIf.Argument.IsNull(logger, "logger");
        _logger = logger;
        __item0 = (ITemplateConfigurationFamilyFilterErrorProvider)__value;
        __item1 = (ITemplateConfigurationTreeItemErrorProvider<TemplateConfigurationFamilyFilterItem>)__value;
    }
    public bool DoesTreeItemHaveError(TemplateConfigurationFamilyFilterItem treeItem, out string error)
    {
        // The logged name is a literal, so it points at the excluded-by-other-filter provider
        // whatever object was passed to the constructor.
        var __methodname = "Eldeza.TemplateConfigurationTreeView.Items.ErrorProviders.FamilyFilterIsExcludedByOtherFilterErrorProvider.DoesTreeItemHaveError";
        var __args = new StringBuilder();
        __args.Append($"Eldeza.TemplateConfigurationTreeView.Items.TemplateConfigurationFamilyFilterItem treeItem = {treeItem} ");
        _logger.Debug<string, string>("{MethodName} is called {Arguments}", __methodname, __args.ToString());
        var __timer = Stopwatch.StartNew();
        try
        {
            // The call goes through the generic tree item interface, and error is assigned by the
            // wrapped call. On an exception, control leaves through the catch before any elapsed
            // time is logged.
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
