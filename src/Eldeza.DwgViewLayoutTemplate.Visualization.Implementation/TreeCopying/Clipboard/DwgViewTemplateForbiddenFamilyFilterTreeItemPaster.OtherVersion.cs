/*
 * Merges copied family ids into a forbidden family filter node and picks the balloon prompt to
 * show before that paste. Unlike the plain family filter, the ids are added through AddAll on the
 * filter object itself, and the emptiness test uses the filter's own Count. The second class is a
 * logging wrapper. It forwards each paster call to an object implementing both paster interfaces
 * and records the arguments, result, elapsed time and any exception.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Eldeza.Clipboard;
using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization;
using Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems;
using Eldeza.TemplateConfigurationTreeView.CopyPaste;
using Eldeza.TemplateConfigurationTreeView.CopyPaste.Paste.BalloonMessages;
using Prisarix.Common.Logging;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard
{
    /// <summary>
    /// Ties the generic paster base to forbidden family filter nodes, so PasteIn and the balloon
    /// override receive that concrete type.
    /// </summary>
    internal sealed class DwgViewTemplateForbiddenFamilyFilterTreeItemPaster : DwgViewTemplateTreeItemPasterBase<DwgViewTemplateForbiddenFamilyFilterTreeItem>
    {   
        /// <summary>
        /// The clipboard and serialization provider are handed to the base, whose constructor
        /// null-checks both.
        /// </summary>
        public DwgViewTemplateForbiddenFamilyFilterTreeItemPaster(IConcurrentCustomClipboard clipboard, IDwgViewTemplateSerializationContextProvider serializationContextProvider) :
            base(clipboard, serializationContextProvider)
        {   
        }

        /// <summary>
        /// Adds all copied ids to the forbidden filter and never removes existing entries. Whether
        /// duplicates are collapsed depends on the filter's AddAll, not on this method.
        /// </summary>
        protected override void PasteIn(DwgViewTemplateForbiddenFamilyFilterTreeItem destinationFolder, IDwgViewTemplateCopyableTreeItem copiedTreeItem)
        {
            destinationFolder.DwgViewTemplateForbiddenFamilyFilter.AddAll(copiedTreeItem.FamiliesFilter.FamilyIds);
            // Expanding the node lets the user see the added forbidden families at once.
            destinationFolder.IsExpanded = true;
        }

        /// <summary>
        /// Returns null for an empty clipboard item, a two-choice prompt when the forbidden filter
        /// already has entries, and otherwise a one-choice add prompt. Example: 4 copied ids onto a
        /// filter with 0 entries takes the one-choice branch with a count from GetNumber over those
        /// 4 ids.
        /// </summary>
        protected override IBalloonMessageCreator GetBalloonMessageCreatorOrNull(DwgViewTemplateForbiddenFamilyFilterTreeItem destinationTreeItem, IDwgViewTemplateCopyableTreeItem foundedClipboardItem)
        {
            // Count is never below zero, so this branch handles a clipboard item without family
            // ids; no balloon is offered for it.
            if (foundedClipboardItem.FamiliesFilter.FamilyIds.Count <= 0) return null;

            // A non-empty forbidden list triggers the add and replace prompt, so the user can
            // choose instead of silently extending the list.
            if (destinationTreeItem.DwgViewTemplateForbiddenFamilyFilter.Count > 0)
                return new TwoWayBalloonMessageCreator(
                    string.Format(Properties.Resources.AddForbiddenFamilies, GetNumberOfAffectedItems(foundedClipboardItem, destinationTreeItem)),
                    string.Format(Properties.Resources.ReplaceForbiddenFamilies, GetNumberOfAffectedItems(foundedClipboardItem, destinationTreeItem)));

            // Reached only when the forbidden filter is empty, so the message is worded from the
            // copied ids alone.
            return new OneWayBalloonMessageCreator(string.Format(Properties.Resources.AddForbiddenFamilies, GetNumber(foundedClipboardItem.FamiliesFilter.FamilyIds)));
        }

        /// <summary>
        /// Identifies forbidden family filter nodes as the destination type this paster handles.
        /// </summary>
        public override Type TreeItemType => typeof(DwgViewTemplateForbiddenFamilyFilterTreeItem);
    }

    /// <summary>
    /// Wraps a forbidden-family paster for call logging. Each member writes a Debug entry with its
    /// arguments and times the forwarded call with a Stopwatch. It then writes a Debug exit with
    /// the result and milliseconds. A failure is logged as a Warning and rethrown unchanged.
    /// </summary>
    [Eldeza.Interceptors.InterceptorProxyClassAttribute]
    [System.Diagnostics.DebuggerStepThrough]
    internal sealed class CallLoggerForDwgViewTemplateForbiddenFamilyFilterTreeItemPaster : Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard.IDwgViewTemplateTreeItemPaster
    {
        private readonly Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard.IDwgViewTemplateTreeItemPaster __item0;
        /// <summary>
        /// The reference through which every member forwards its call.
        /// </summary>
        private readonly Eldeza.TemplateConfigurationTreeView.CopyPaste.ITreeItemPaster<Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem, Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateCopyableTreeItem> __item1;
        private readonly Prisarix.Common.Logging.ILogger _logger;

        /// <summary>
        /// Null checks come first; the two casts then require __value to implement both paster
        /// interfaces, or an InvalidCastException is thrown.
        /// </summary>
        internal CallLoggerForDwgViewTemplateForbiddenFamilyFilterTreeItemPaster(object __value, Prisarix.Common.Logging.ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
 
            _logger = logger;
            __item0 = (Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard.IDwgViewTemplateTreeItemPaster)__value;
            __item1 = (Eldeza.TemplateConfigurationTreeView.CopyPaste.ITreeItemPaster<Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem, Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateCopyableTreeItem>)__value;
        }

        public bool CanPasteIn(Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem treeItem)
        {
            const string ___methodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard.DwgViewTemplateForbiddenFamilyFilterTreeItemPaster.CanPasteIn";
            
            var builder = new System.Text.StringBuilder();
            // The destination's ToString output is what appears in the argument text.
            builder.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem treeItem = {treeItem} ");

            _logger.Debug("{MethodName} is called {Arguments}", ___methodName, builder.ToString());

            var stopwatch = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                bool ___returnValue = this.__item1.CanPasteIn(treeItem);
                // Stopping the watch before the Debug call keeps logging time out of the measured
                // duration.
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", ___methodName, ___returnValue, stopwatch.ElapsedMilliseconds);
                return ___returnValue;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", ___methodName, exception);
                // Rethrowing with a bare throw keeps the original stack trace for callers.
                throw;
            }
        }

        public void PasteIn(Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem treeItem)
        {
            const string ___methodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard.DwgViewTemplateForbiddenFamilyFilterTreeItemPaster.PasteIn";
            
            var builder = new System.Text.StringBuilder();
            builder.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem treeItem = {treeItem} ");

            _logger.Debug("{MethodName} is called {Arguments}", ___methodName, builder.ToString());

            var stopwatch = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                this.__item1.PasteIn(treeItem);
                stopwatch.Stop();
                // With no return value to report, only the duration is logged on success.
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", ___methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", ___methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// The out parameter is filled directly by the wrapped paster and handed back as is; the
        /// log records the boolean but not the copied item.
        /// </summary>
        public bool TryGetCopyThatWouldBePastedTo(Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem destinationTreeItem, [System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateCopyableTreeItem copiedTreeItem)
        {
            const string ___methodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard.DwgViewTemplateForbiddenFamilyFilterTreeItemPaster.TryGetCopyThatWouldBePastedTo";
            
            var builder = new System.Text.StringBuilder();
            builder.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem destinationTreeItem = {destinationTreeItem} ");

            _logger.Debug("{MethodName} is called {Arguments}", ___methodName, builder.ToString());

            var stopwatch = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                bool ___returnValue = this.__item1.TryGetCopyThatWouldBePastedTo(destinationTreeItem, out copiedTreeItem);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", ___methodName, ___returnValue, stopwatch.ElapsedMilliseconds);
                return ___returnValue;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", ___methodName, exception);
                throw;
            }
        }

        public System.Type TreeItemType
        {
            get
            {
                const string ___methodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard.DwgViewTemplateForbiddenFamilyFilterTreeItemPaster.get_TreeItemType";
                
                var builder = new System.Text.StringBuilder();

                // The getter takes no arguments, so an empty builder produces an empty argument
                // list in the log.
                _logger.Debug("{MethodName} is called {Arguments}", ___methodName, builder.ToString());

                var stopwatch = System.Diagnostics.Stopwatch.StartNew();

                try
                {
                    // Forwards to the wrapped paster, so the type reported matches its
                    // TreeItemType.
                    System.Type ___returnValue = this.__item1.TreeItemType;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", ___methodName, ___returnValue, stopwatch.ElapsedMilliseconds);
                    return ___returnValue;
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", ___methodName, exception);
                    throw;
                }
            }
        }
    }

}
