/*
 * Forwards every call of a wrapped IFC mapping profile tree-item paster and records it in the log.
 * One wrapped object is cast to both paster interfaces in the constructor. CanPasteIn, PasteIn,
 * TryGetCopyThatWouldBePastedTo and the TreeItemType getter each log an entry with their arguments
 * at Debug and time the inner call through __item1 with a Stopwatch. Each then logs the outcome
 * with the elapsed milliseconds, or logs the exception at Warning and rethrows it unchanged. Both
 * the logger and the wrapped object are fixed at construction.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.IfcMapping.Visualization.TreeItems;
using Eldeza.TemplateConfigurationTreeView.CopyPaste;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.IfcMapping.Visualization.Implementation.TreeCopying.Clipboard;

[InterceptorProxyClassAttribute]
[global::System.Diagnostics.DebuggerStepThrough()]
internal sealed class CallLoggerForIfcMappingProfilePropertyTranslationRuleTreeItemPaster
    : global::Eldeza.IfcMapping.Visualization.Implementation.TreeCopying.Clipboard.IIfcMappingProfileTreeItemPaster
    , global::Eldeza.TemplateConfigurationTreeView.CopyPaste.ITreeItemPaster<global::Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem, global::Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileCopyableTreeItem>
{
    /// <summary>
    /// Same instance as __item1, typed as IIfcMappingProfileTreeItemPaster.
    /// </summary>
    private readonly global::Eldeza.IfcMapping.Visualization.Implementation.TreeCopying.Clipboard.IIfcMappingProfileTreeItemPaster __item0;
    /// <summary>
    /// Typed as the generic paster interface; all four members delegate through this field.
    /// </summary>
    private readonly global::Eldeza.TemplateConfigurationTreeView.CopyPaste.ITreeItemPaster<global::Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem, global::Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileCopyableTreeItem> __item1;

    private readonly global::Prisarix.Common.Logging.ILogger _logger;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="__value">Wrapped object.</param>
    /// <param name="logger">Logger object.</param>
    internal CallLoggerForIfcMappingProfilePropertyTranslationRuleTreeItemPaster(object __value, global::Prisarix.Common.Logging.ILogger logger)
    {
        // The null checks run first, so neither a null wrapped object nor a null logger is ever
        // stored.
        global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, "__value");
        global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, "logger");
        _logger = logger;
        // The casts fail with InvalidCastException when the wrapped object does not implement the
        // given interface, so it has to implement both.
        __item0 = (global::Eldeza.IfcMapping.Visualization.Implementation.TreeCopying.Clipboard.IIfcMappingProfileTreeItemPaster)__value;
        __item1 = (global::Eldeza.TemplateConfigurationTreeView.CopyPaste.ITreeItemPaster<global::Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem, global::Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileCopyableTreeItem>)__value;
    }

    /// <summary>
    /// Logs calls of <see cref="ITreeItemPaster{ParentTreeItemType, CopyableItemType}.CanPasteIn(ParentTreeItemType)"/> to the <see cref="ILogger"/>.
    /// </summary>
    public bool CanPasteIn(global::Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem treeItem)
    {
        // The name points at the wrapped paster class, so log readers see the real implementation
        // rather than this proxy.
        global::System.String __methodName = "Eldeza.IfcMapping.Visualization.Implementation.TreeCopying.Clipboard.IfcMappingProfilePropertyTranslationRuleTreeItemPaster.CanPasteIn";
        var __stringBuilder = new global::System.Text.StringBuilder();
        // ToString of the target supplies the text here, and a null target appears as empty text.
        __stringBuilder.Append($"Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem treeItem = {treeItem} ");

        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __stringBuilder.ToString());
        // The clock starts only after the entry is logged, so the figure reflects the inner check
        // alone.
        var stopWatch = global::System.Diagnostics.Stopwatch.StartNew();

        try
        {
            var returnValue = __item1.CanPasteIn(treeItem);
            stopWatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, returnValue, stopWatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (global::System.Exception e)
        {
            // The exception goes to the log as a structured value; the bare throw that follows
            // keeps the original stack trace for the caller.
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, e);
            throw;
        }
    }

    /// <summary>
    /// Logs calls of <see cref="ITreeItemPaster{ParentTreeItemType, CopyableItemType}.PasteIn(ParentTreeItemType)"/> to the <see cref="ILogger"/>.
    /// </summary>
    public void PasteIn(global::Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem treeItem)
    {
        global::System.String __methodName = "Eldeza.IfcMapping.Visualization.Implementation.TreeCopying.Clipboard.IfcMappingProfilePropertyTranslationRuleTreeItemPaster.PasteIn";
        var __stringBuilder = new global::System.Text.StringBuilder();
        __stringBuilder.Append($"Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem treeItem = {treeItem} ");

        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __stringBuilder.ToString());
        var stopWatch = global::System.Diagnostics.Stopwatch.StartNew();

        try
        {
            // The proxy does not alter the paste; the wrapped object performs it.
            __item1.PasteIn(treeItem);
            stopWatch.Stop();
            // With no return value to report, the exit entry logs just the elapsed time.
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, stopWatch.ElapsedMilliseconds);
        }
        catch (global::System.Exception e)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, e);
            throw;
        }
    }

    /// <summary>
    /// Logs calls of <see cref="ITreeItemPaster{ParentTreeItemType, CopyableItemType}.TryGetCopyThatWouldBePastedTo(ParentTreeItemType, out CopyableItemType?)"/> to the <see cref="ILogger"/>.
    /// </summary>
    public bool TryGetCopyThatWouldBePastedTo(global::Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem destinationTreeItem, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out global::Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileCopyableTreeItem copiedTreeItem)
    {
        global::System.String __methodName = "Eldeza.IfcMapping.Visualization.Implementation.TreeCopying.Clipboard.IfcMappingProfilePropertyTranslationRuleTreeItemPaster.TryGetCopyThatWouldBePastedTo";
        var __stringBuilder = new global::System.Text.StringBuilder();
        __stringBuilder.Append($"Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem destinationTreeItem = {destinationTreeItem} ");

        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __stringBuilder.ToString());
        var stopWatch = global::System.Diagnostics.Stopwatch.StartNew();

        try
        {
            // copiedTreeItem is filled by the wrapped call and passed straight back; the log
            // records the boolean but not the copy.
            var returnValue = __item1.TryGetCopyThatWouldBePastedTo(destinationTreeItem, out copiedTreeItem);
            stopWatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, returnValue, stopWatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (global::System.Exception e)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, e);
            throw;
        }
    }

    /// <summary>
    /// Logs calls of <see cref="ITreeItemPaster{ParentTreeItemType, CopyableItemType}.TreeItemType"/> getter to the <see cref="ILogger"/>.
    /// </summary>
    public global::System.Type TreeItemType
    {
        get
        {
            global::System.String __methodName = "Eldeza.IfcMapping.Visualization.Implementation.TreeCopying.Clipboard.IfcMappingProfilePropertyTranslationRuleTreeItemPaster.get_TreeItemType";
            var __stringBuilder = new global::System.Text.StringBuilder();

            // No arguments exist for a getter, so the Arguments value is an empty string.
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __stringBuilder.ToString());
            var stopWatch = global::System.Diagnostics.Stopwatch.StartNew();

            try
            {
                // Each read goes to the wrapped paster, logged and timed like the methods.
                var returnValue = __item1.TreeItemType;
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, returnValue, stopWatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (global::System.Exception e)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, e);
                throw;
            }
        }
    }
}
