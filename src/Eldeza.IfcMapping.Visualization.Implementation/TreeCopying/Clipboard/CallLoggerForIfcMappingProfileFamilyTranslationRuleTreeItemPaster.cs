/*
 * Puts logging around a paster object by forwarding each interface member to it and recording
 * entry, result, duration and failures. The single object passed to the constructor is cast to
 * both implemented interfaces, and __item1 receives every forwarded call. Each member follows the
 * same sequence: build an argument string, log at Debug, start a stopwatch, call the wrapped
 * paster, stop the watch and log the outcome. Any exception is logged as a Warning and rethrown
 * unchanged, so callers see the same results and errors they would get without the wrapper.
 */
namespace Eldeza.IfcMapping.Visualization.Implementation.TreeCopying.Clipboard;

using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Prisarix.Common.Logging;

[DebuggerStepThrough]
[global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
internal sealed class CallLoggerForIfcMappingProfileFamilyTranslationRuleTreeItemPaster : global::Eldeza.IfcMapping.Visualization.Implementation.TreeCopying.Clipboard.IIfcMappingProfileTreeItemPaster, global::Eldeza.TemplateConfigurationTreeView.CopyPaste.ITreeItemPaster<global::Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem, global::Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileCopyableTreeItem>
{
    /// <summary>
    /// Holds the same instance as __item1, cast to this class's own paster interface; the members
    /// shown forward through __item1.
    /// </summary>
    private readonly global::Eldeza.IfcMapping.Visualization.Implementation.TreeCopying.Clipboard.IIfcMappingProfileTreeItemPaster __item0;

    private readonly global::Eldeza.TemplateConfigurationTreeView.CopyPaste.ITreeItemPaster<global::Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem, global::Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileCopyableTreeItem> __item1;

    private readonly global::Prisarix.Common.Logging.ILogger _logger;

    /// <summary>
    /// Both interfaces are reached through one object, which is why __value is typed as object and
    /// cast twice.
    /// </summary>
    internal CallLoggerForIfcMappingProfileFamilyTranslationRuleTreeItemPaster(object __value, global::Prisarix.Common.Logging.ILogger logger)
    {
        global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;

        // Casting a null reference succeeds in C#, so the null checks above are the only thing
        // that rejects a null __value.
        __item0 = (global::Eldeza.IfcMapping.Visualization.Implementation.TreeCopying.Clipboard.IIfcMappingProfileTreeItemPaster)__value;
        __item1 = (global::Eldeza.TemplateConfigurationTreeView.CopyPaste.ITreeItemPaster<global::Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem, global::Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileCopyableTreeItem>)__value;
    }

    /// <summary>
    /// <inheritdoc cref="global::Eldeza.TemplateConfigurationTreeView.CopyPaste.ITreeItemPaster{TTreeItem, TCopyableTreeItem}.CanPasteIn" path="/*"/>
    /// </summary>
    public bool CanPasteIn(global::Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem treeItem)
    {
        // This name is a constant string and does not depend on __value's runtime type, so log
        // entries show it whatever object is wrapped.
        const string actionName = "Eldeza.IfcMapping.Visualization.Implementation.TreeCopying.Clipboard.IfcMappingProfileFamilyTranslationRuleTreeItemPaster.CanPasteIn";
        StringBuilder argsValue = new StringBuilder();
        argsValue.Append($"Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem treeItem = {treeItem} ");

        _logger.Debug("{MethodName} is called {Arguments}", actionName, argsValue.ToString());   

        var stopwatch = Stopwatch.StartNew();

        try
        {
            var result = __item1.CanPasteIn(treeItem);
            stopwatch.Stop();
            // The result is logged before it is returned, so the log shows exactly the value the
            // caller receives.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", actionName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception ex)
        {
            // The catch only logs; throw; keeps the original stack trace, so wrapping does not
            // change which exception the caller handles.
            _logger.Warning("{MethodName} throws {@Exception}", actionName, ex);
            throw;
        }
    }

    /// <summary>
    /// <inheritdoc cref="global::Eldeza.TemplateConfigurationTreeView.CopyPaste.ITreeItemPaster{TTreeItem, TCopyableTreeItem}.PasteIn" path="/*"/>
    /// </summary>
    public void PasteIn(global::Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem treeItem)
    {
        const string actionName = "Eldeza.IfcMapping.Visualization.Implementation.TreeCopying.Clipboard.IfcMappingProfileFamilyTranslationRuleTreeItemPaster.PasteIn";
        StringBuilder argsValue = new StringBuilder();
        argsValue.Append($"Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem treeItem = {treeItem} ");

        _logger.Debug("{MethodName} is called {Arguments}", actionName, argsValue.ToString());   

        var stopwatch = Stopwatch.StartNew();

        try
        {
            __item1.PasteIn(treeItem);
            stopwatch.Stop();
            // No return value exists for PasteIn, so this exit entry has only the method name and
            // the time.
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", actionName, stopwatch.ElapsedMilliseconds);
            return;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", actionName, ex);
            throw;
        }
    }

    /// <inheritdoc />
    public bool TryGetCopyThatWouldBePastedTo(global::Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem destinationTreeItem, [MaybeNullWhen(false)] out global::Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileCopyableTreeItem copiedTreeItem)
    {
        const string actionName = "Eldeza.IfcMapping.Visualization.Implementation.TreeCopying.Clipboard.IfcMappingProfileFamilyTranslationRuleTreeItemPaster.TryGetCopyThatWouldBePastedTo";
        StringBuilder argsValue = new StringBuilder();
        // Only the destination is recorded on entry; the out parameter has no value yet at this
        // point.
        argsValue.Append($"Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem destinationTreeItem = {destinationTreeItem} ");

        _logger.Debug("{MethodName} is called {Arguments}", actionName, argsValue.ToString());   

        var stopwatch = Stopwatch.StartNew();

        try
        {
            // If __item1 throws, the method exits through the exception, so a caller never reads
            // an unassigned copiedTreeItem.
            var result = __item1.TryGetCopyThatWouldBePastedTo(destinationTreeItem, out copiedTreeItem);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", actionName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", actionName, ex);
            throw;
        }
    }

    public Type TreeItemType 
    {
        get
        {
            const string actionName = "Eldeza.IfcMapping.Visualization.Implementation.TreeCopying.Clipboard.IfcMappingProfileFamilyTranslationRuleTreeItemPaster.get_TreeItemType";
            StringBuilder argsValue = new StringBuilder();

            _logger.Debug("{MethodName} is called {Arguments}", actionName, argsValue.ToString());   

            var stopwatch = Stopwatch.StartNew();

            try
            {
                // The property is read from the wrapped paster on every get rather than cached, so
                // each access is logged and timed.
                var result = __item1.TreeItemType;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", actionName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", actionName, ex);
                throw;
            }
        }
    }
}
