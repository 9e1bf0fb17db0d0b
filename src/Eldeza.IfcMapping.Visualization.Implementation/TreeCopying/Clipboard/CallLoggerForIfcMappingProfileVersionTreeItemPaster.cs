/*
 * Passes each call on to a wrapped IFC mapping profile tree-item paster and logs it before and
 * after. The constructor casts a single wrapped object to both paster interfaces. Each of the four
 * public members, CanPasteIn, PasteIn, TryGetCopyThatWouldBePastedTo and the TreeItemType getter,
 * writes a Debug entry with its arguments and calls __item1 under a Stopwatch. It then writes a
 * Debug entry with the result and milliseconds, or, on failure, a Warning entry with the exception
 * before rethrowing it. The logger and the wrapped object never change after construction.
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
internal sealed class CallLoggerForIfcMappingProfileVersionTreeItemPaster
    : global::Eldeza.IfcMapping.Visualization.Implementation.TreeCopying.Clipboard.IIfcMappingProfileTreeItemPaster
    , global::Eldeza.TemplateConfigurationTreeView.CopyPaste.ITreeItemPaster<global::Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem, global::Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileCopyableTreeItem>
{
    /// <summary>
    /// The wrapped object typed as IIfcMappingProfileTreeItemPaster; it refers to the same object
    /// as __item1.
    /// </summary>
    private readonly global::Eldeza.IfcMapping.Visualization.Implementation.TreeCopying.Clipboard.IIfcMappingProfileTreeItemPaster __item0;
    /// <summary>
    /// The wrapped object typed as the generic paster interface; each delegated call uses this
    /// field.
    /// </summary>
    private readonly global::Eldeza.TemplateConfigurationTreeView.CopyPaste.ITreeItemPaster<global::Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem, global::Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileCopyableTreeItem> __item1;

    private readonly global::Prisarix.Common.Logging.ILogger _logger;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="__value">Wrapped object.</param>
    /// <param name="logger">Logger object.</param>
    internal CallLoggerForIfcMappingProfileVersionTreeItemPaster(object __value, global::Prisarix.Common.Logging.ILogger logger)
    {
        // Checking for null before casting means a null argument is rejected here instead of being
        // kept.
        global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, "__value");
        global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, "logger");
        _logger = logger;
        // A wrapped object that lacks either interface makes its cast throw InvalidCastException,
        // so both interfaces are required.
        __item0 = (global::Eldeza.IfcMapping.Visualization.Implementation.TreeCopying.Clipboard.IIfcMappingProfileTreeItemPaster)__value;
        __item1 = (global::Eldeza.TemplateConfigurationTreeView.CopyPaste.ITreeItemPaster<global::Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem, global::Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileCopyableTreeItem>)__value;
    }

    /// <summary>
    /// Logs calls of <see cref="ITreeItemPaster{ParentTreeItemType, CopyableItemType}.CanPasteIn(ParentTreeItemType)"/> to the <see cref="ILogger"/>.
    /// </summary>
    public bool CanPasteIn(global::Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem treeItem)
    {
        // Names the wrapped paster class, so log entries identify the real implementation rather
        // than this proxy.
        global::System.String __methodName = "Eldeza.IfcMapping.Visualization.Implementation.TreeCopying.Clipboard.IfcMappingProfileVersionTreeItemPaster.CanPasteIn";
        var __stringBuilder = new global::System.Text.StringBuilder();
        // The target appears through its ToString, and a null target appears as empty text.
        __stringBuilder.Append($"Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem treeItem = {treeItem} ");

        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __stringBuilder.ToString());
        // Timing begins after the entry log, so only the wrapped check is measured.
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
            // The exception is logged at Warning as a structured value, and the bare throw then
            // rethrows it with its original stack trace.
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, e);
            throw;
        }
    }

    /// <summary>
    /// Logs calls of <see cref="ITreeItemPaster{ParentTreeItemType, CopyableItemType}.PasteIn(ParentTreeItemType)"/> to the <see cref="ILogger"/>.
    /// </summary>
    public void PasteIn(global::Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem treeItem)
    {
        global::System.String __methodName = "Eldeza.IfcMapping.Visualization.Implementation.TreeCopying.Clipboard.IfcMappingProfileVersionTreeItemPaster.PasteIn";
        var __stringBuilder = new global::System.Text.StringBuilder();
        __stringBuilder.Append($"Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem treeItem = {treeItem} ");

        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __stringBuilder.ToString());
        var stopWatch = global::System.Diagnostics.Stopwatch.StartNew();

        try
        {
            // Any paste comes from the wrapped object; this proxy contributes only the log entries
            // around it.
            __item1.PasteIn(treeItem);
            stopWatch.Stop();
            // The method is void, so the exit entry reports the elapsed milliseconds only.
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
        global::System.String __methodName = "Eldeza.IfcMapping.Visualization.Implementation.TreeCopying.Clipboard.IfcMappingProfileVersionTreeItemPaster.TryGetCopyThatWouldBePastedTo";
        var __stringBuilder = new global::System.Text.StringBuilder();
        __stringBuilder.Append($"Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem destinationTreeItem = {destinationTreeItem} ");

        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __stringBuilder.ToString());
        var stopWatch = global::System.Diagnostics.Stopwatch.StartNew();

        try
        {
            // The wrapped call assigns copiedTreeItem, which is returned unchanged; only the
            // boolean result reaches the log.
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
            global::System.String __methodName = "Eldeza.IfcMapping.Visualization.Implementation.TreeCopying.Clipboard.IfcMappingProfileVersionTreeItemPaster.get_TreeItemType";
            var __stringBuilder = new global::System.Text.StringBuilder();

            // A getter takes no arguments, so the logged Arguments text is empty.
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __stringBuilder.ToString());
            var stopWatch = global::System.Diagnostics.Stopwatch.StartNew();

            try
            {
                // The wrapped paster is queried on every read, with the same timing and logging as
                // the methods.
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
