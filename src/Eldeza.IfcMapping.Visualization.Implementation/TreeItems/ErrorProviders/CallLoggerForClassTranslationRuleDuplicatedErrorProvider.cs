/*
 * Wraps an error provider and logs each DoesTreeItemHaveError call before forwarding it. The call
 * goes to the inner provider through its generic tree-item interface. The log records the tree
 * item, then the boolean result with elapsed milliseconds, or the exception at Warning level
 * before it is rethrown. The error text returned through the out parameter is passed back to the
 * caller but never logged.
 */
#nullable enable

using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.IfcMapping.Visualization.Resources;
using Eldeza.IfcMapping.Visualization.TreeItems;
using Prisarix.Common.Guard;
using PrisarixGeneratedGuard = Prisarix.Common.Guard;
using PrisarixGeneratedParameterlessGuard = Prisarix.Common.Guard;
using Eldeza.TemplateConfigurationTreeView.ErrorProviders;

namespace Eldeza.IfcMapping.Visualization.Implementation.TreeItems.ErrorProviders;

[global::System.Diagnostics.DebuggerStepThroughAttribute()]
[global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
internal sealed class CallLoggerForClassTranslationRuleDuplicatedErrorProvider : IIfcMappingProfileTreeItemErrorProvider, ITemplateConfigurationTreeItemErrorProvider<IIfcMappingProfileTreeItem>
{
    private readonly IIfcMappingProfileTreeItemErrorProvider __item0;
    /// <summary>
    /// Same object as __item0, viewed through the generic interface; DoesTreeItemHaveError is
    /// routed through this one.
    /// </summary>
    private readonly ITemplateConfigurationTreeItemErrorProvider<IIfcMappingProfileTreeItem> __item1;
    private readonly ILogger _logger;
    /// <summary>
    /// The inner provider arrives as object and is cast to both interfaces. An object missing
    /// either interface throws InvalidCastException here, not at call time.
    /// </summary>
    internal CallLoggerForClassTranslationRuleDuplicatedErrorProvider(object __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = (IIfcMappingProfileTreeItemErrorProvider)__value;
        __item1 = (ITemplateConfigurationTreeItemErrorProvider<IIfcMappingProfileTreeItem>)__value;
    }

    public bool DoesTreeItemHaveError(global::Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem treeItem, out string error)
    {
        var methodName = "Eldeza.IfcMapping.Visualization.Implementation.TreeItems.ErrorProviders.ClassTranslationRuleDuplicatedErrorProvider.DoesTreeItemHaveError";
        var arguments = new System.Text.StringBuilder();
        // Only treeItem is logged, because error is an out parameter and holds no value yet.
        arguments.Append($"Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem treeItem = {treeItem} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // The out error is filled in by the inner provider and flows straight back to the
            // caller.
            var result = __item1.DoesTreeItemHaveError(treeItem, out error);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            // On this path the caller never receives error, because the exception leaves the
            // method.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
}
