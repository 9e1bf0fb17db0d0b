/*
 * Logs each call of a wrapped IFC mapping profile tree-item paster and forwards it unchanged. The
 * constructor casts one wrapped object to both paster interfaces. All four members, CanPasteIn,
 * PasteIn, TryGetCopyThatWouldBePastedTo and the TreeItemType getter, follow the same steps: build
 * an argument string, log it at Debug, start a Stopwatch and call the wrapped object through
 * __item1. They then log the result and elapsed milliseconds at Debug, or log the exception at
 * Warning and rethrow it. The logger and the wrapped object are set once in the constructor.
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
internal sealed class CallLoggerForIfcMappingProfilePropertyFilterTreeItemPaster
    : global::Eldeza.IfcMapping.Visualization.Implementation.TreeCopying.Clipboard.IIfcMappingProfileTreeItemPaster
    , global::Eldeza.TemplateConfigurationTreeView.CopyPaste.ITreeItemPaster<global::Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem, global::Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileCopyableTreeItem>
{
    /// <summary>
    /// The wrapped object viewed as IIfcMappingProfileTreeItemPaster; it is the same instance as
    /// __item1.
    /// </summary>
    private readonly global::Eldeza.IfcMapping.Visualization.Implementation.TreeCopying.Clipboard.IIfcMappingProfileTreeItemPaster __item0;
    /// <summary>
    /// The wrapped object viewed as the generic paster interface; every forwarded call goes through
    /// this field.
    /// </summary>
    private readonly global::Eldeza.TemplateConfigurationTreeView.CopyPaste.ITreeItemPaster<global::Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem, global::Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileCopyableTreeItem> __item1;

    private readonly global::Prisarix.Common.Logging.ILogger _logger;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="__value">Wrapped object.</param>
    /// <param name="logger">Logger object.</param>
    internal CallLoggerForIfcMappingProfilePropertyFilterTreeItemPaster(object __value, global::Prisarix.Common.Logging.ILogger logger)
    {
        // Both arguments are checked before any cast, so a null is rejected here instead of being
        // stored.
        global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, "__value");
        global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, "logger");
        _logger = logger;
        // Each cast throws InvalidCastException if the wrapped object lacks that interface, so it
        // must implement both.
        __item0 = (global::Eldeza.IfcMapping.Visualization.Implementation.TreeCopying.Clipboard.IIfcMappingProfileTreeItemPaster)__value;
        __item1 = (global::Eldeza.TemplateConfigurationTreeView.CopyPaste.ITreeItemPaster<global::Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem, global::Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileCopyableTreeItem>)__value;
    }

    /// <summary>
    /// Logs calls of <see cref="ITreeItemPaster{ParentTreeItemType, CopyableItemType}.CanPasteIn(ParentTreeItemType)"/> to the <see cref="ILogger"/>.
    /// </summary>
    public bool CanPasteIn(global::Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem treeItem)
    {
        // Uses the wrapped paster's full name, so log entries identify the real implementation
        // rather than this proxy.
        global::System.String __methodName = "Eldeza.IfcMapping.Visualization.Implementation.TreeCopying.Clipboard.IfcMappingProfilePropertyFilterTreeItemPaster.CanPasteIn";
        var __stringBuilder = new global::System.Text.StringBuilder();
        // The target is rendered through its ToString; a null target becomes empty text.
        __stringBuilder.Append($"Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem treeItem = {treeItem} ");

        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __stringBuilder.ToString());
        // The timer starts after the entry log, so the measured time covers only the delegated
        // check.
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
            // Logged at Warning with the exception as a structured argument, then rethrown by a
            // bare throw so the caller gets the original exception and stack trace.
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, e);
            throw;
        }
    }

    /// <summary>
    /// Logs calls of <see cref="ITreeItemPaster{ParentTreeItemType, CopyableItemType}.PasteIn(ParentTreeItemType)"/> to the <see cref="ILogger"/>.
    /// </summary>
    public void PasteIn(global::Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem treeItem)
    {
        global::System.String __methodName = "Eldeza.IfcMapping.Visualization.Implementation.TreeCopying.Clipboard.IfcMappingProfilePropertyFilterTreeItemPaster.PasteIn";
        var __stringBuilder = new global::System.Text.StringBuilder();
        __stringBuilder.Append($"Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem treeItem = {treeItem} ");

        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __stringBuilder.ToString());
        var stopWatch = global::System.Diagnostics.Stopwatch.StartNew();

        try
        {
            // This proxy adds only logging; the paste itself is carried out by the wrapped object.
            __item1.PasteIn(treeItem);
            stopWatch.Stop();
            // PasteIn returns nothing, so its exit entry carries only the elapsed time.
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
        global::System.String __methodName = "Eldeza.IfcMapping.Visualization.Implementation.TreeCopying.Clipboard.IfcMappingProfilePropertyFilterTreeItemPaster.TryGetCopyThatWouldBePastedTo";
        var __stringBuilder = new global::System.Text.StringBuilder();
        __stringBuilder.Append($"Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem destinationTreeItem = {destinationTreeItem} ");

        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __stringBuilder.ToString());
        var stopWatch = global::System.Diagnostics.Stopwatch.StartNew();

        try
        {
            // The out value comes straight from the wrapped call and is handed back as is; only
            // the boolean result is logged, not the copied item.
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
            global::System.String __methodName = "Eldeza.IfcMapping.Visualization.Implementation.TreeCopying.Clipboard.IfcMappingProfilePropertyFilterTreeItemPaster.get_TreeItemType";
            var __stringBuilder = new global::System.Text.StringBuilder();

            // A getter has no arguments, so the Arguments placeholder receives an empty string.
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __stringBuilder.ToString());
            var stopWatch = global::System.Diagnostics.Stopwatch.StartNew();

            try
            {
                // The type is read from the wrapped paster on every access, with the same Debug
                // and Warning logging as the methods.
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
