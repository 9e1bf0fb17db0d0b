/*
 * Merges the family ids of a copied tree item into a family filter node, and decides which balloon
 * prompt to show for that paste. The paster's protected overrides receive the destination already
 * typed as a DwgViewTemplateFamilyFilterTreeItem, together with the item found on the clipboard.
 * The second class wraps any object that implements both paster interfaces. It forwards every call
 * to that object and logs the arguments, the result, the elapsed time and any exception. The
 * wrapper keeps no state of its own beyond its references to the wrapped object and the logger.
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
    /// Binds the generic paster base to family filter nodes, so the typed overrides below only ever
    /// see that node type.
    /// </summary>
    internal sealed class DwgViewTemplateFamilyFilterTreeItemPaster : DwgViewTemplateTreeItemPasterBase<DwgViewTemplateFamilyFilterTreeItem>
    {   
        /// <summary>
        /// Both dependencies go straight to the base constructor, which null-checks them.
        /// </summary>
        public DwgViewTemplateFamilyFilterTreeItemPaster(IConcurrentCustomClipboard clipboard, IDwgViewTemplateSerializationContextProvider serializationContextProvider) :
            base(clipboard, serializationContextProvider)
        {   
        }
       
        /// <summary>
        /// Appends the copied ids after the ones already in the destination. Nothing here clears
        /// the list or drops duplicates, so pasting the same copy twice adds its ids twice unless
        /// FamilyIds itself filters them.
        /// </summary>
        protected override void PasteIn(DwgViewTemplateFamilyFilterTreeItem destinationFolder, IDwgViewTemplateCopyableTreeItem copiedTreeItem)
        {
            destinationFolder.DwgViewTemplateFamilyFilter.FamilyIds.AddRange(copiedTreeItem.FamiliesFilter.FamilyIds);
            // The node is expanded so the newly added families are visible right after the paste.
            destinationFolder.IsExpanded = true;
        }

        /// <summary>
        /// Chooses between no prompt, a one-choice prompt and a two-choice prompt. Example: a
        /// clipboard item with 3 ids pasted onto an empty filter gives the one-choice add prompt.
        /// The same item pasted onto a filter that already holds 2 ids gives the add/replace pair.
        /// </summary>
        protected override IBalloonMessageCreator GetBalloonMessageCreatorOrNull(DwgViewTemplateFamilyFilterTreeItem destinationTreeItem, IDwgViewTemplateCopyableTreeItem foundedClipboardItem)
        {
            // A count cannot be negative, so this is the empty-clipboard-item case; returning null
            // means no balloon is offered.
            if (foundedClipboardItem.FamiliesFilter.FamilyIds.Count <= 0) return null;

            // When the destination already has families, the user gets two choices, add and
            // replace, both worded with the number of affected items.
            if (destinationTreeItem.DwgViewTemplateFamilyFilter.FamilyIds.Count > 0)
                return new TwoWayBalloonMessageCreator(
                    string.Format(Implementation.Properties.Resources.AddFamilies, GetNumberOfAffectedItems(foundedClipboardItem, destinationTreeItem)),
                    string.Format(Implementation.Properties.Resources.ReplaceFamilies, GetNumberOfAffectedItems(foundedClipboardItem, destinationTreeItem)));

            // The destination is empty here, so only "add" makes sense. The number in the message
            // comes from GetNumber over the copied ids alone, not from GetNumberOfAffectedItems.
            return new OneWayBalloonMessageCreator(string.Format(Implementation.Properties.Resources.AddFamilies, GetNumber(foundedClipboardItem.FamiliesFilter.FamilyIds)));
        }

        /// <summary>
        /// Reports the node type this paster serves, which callers can compare against a
        /// destination's type.
        /// </summary>
        public override Type TreeItemType => typeof(DwgViewTemplateFamilyFilterTreeItem);
    }

    /// <summary>
    /// Each member follows the same pattern. It logs the call with its arguments at Debug level and
    /// starts a Stopwatch. It then forwards the call through __item1 and logs the result and the
    /// elapsed milliseconds. If the forwarded call throws, it logs a Warning with the exception and
    /// rethrows it.
    /// </summary>
    [Eldeza.Interceptors.InterceptorProxyClassAttribute]
    [System.Diagnostics.DebuggerStepThrough]
    internal sealed class CallLoggerForDwgViewTemplateFamilyFilterTreeItemPaster : Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard.IDwgViewTemplateTreeItemPaster
    {
        private readonly Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard.IDwgViewTemplateTreeItemPaster __item0;
        /// <summary>
        /// Every forwarded call goes through this reference to the generic paster interface.
        /// </summary>
        private readonly Eldeza.TemplateConfigurationTreeView.CopyPaste.ITreeItemPaster<Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem, Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateCopyableTreeItem> __item1;
        private readonly Prisarix.Common.Logging.ILogger _logger;

        /// <summary>
        /// The Guard checks reject a null __value or logger before the casts run. A non-null
        /// __value that lacks either interface makes the casts throw InvalidCastException, so the
        /// wrapper can only be built around an object implementing both.
        /// </summary>
        internal CallLoggerForDwgViewTemplateFamilyFilterTreeItemPaster(object __value, Prisarix.Common.Logging.ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
 
            _logger = logger;
            __item0 = (Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard.IDwgViewTemplateTreeItemPaster)__value;
            __item1 = (Eldeza.TemplateConfigurationTreeView.CopyPaste.ITreeItemPaster<Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem, Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateCopyableTreeItem>)__value;
        }

        public bool CanPasteIn(Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem treeItem)
        {
            const string ___methodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard.DwgViewTemplateFamilyFilterTreeItemPaster.CanPasteIn";
            
            var builder = new System.Text.StringBuilder();
            // The argument text is built by string interpolation, so the log shows whatever
            // treeItem's ToString returns.
            builder.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem treeItem = {treeItem} ");

            _logger.Debug("{MethodName} is called {Arguments}", ___methodName, builder.ToString());

            var stopwatch = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                bool ___returnValue = this.__item1.CanPasteIn(treeItem);
                // The stopwatch is stopped before logging, so the reported milliseconds cover only
                // the forwarded call.
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", ___methodName, ___returnValue, stopwatch.ElapsedMilliseconds);
                return ___returnValue;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", ___methodName, exception);
                // A bare throw rethrows the original exception with its stack trace intact, so
                // callers see exactly what the wrapped paster threw.
                throw;
            }
        }

        public void PasteIn(Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem treeItem)
        {
            const string ___methodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard.DwgViewTemplateFamilyFilterTreeItemPaster.PasteIn";
            
            var builder = new System.Text.StringBuilder();
            builder.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem treeItem = {treeItem} ");

            _logger.Debug("{MethodName} is called {Arguments}", ___methodName, builder.ToString());

            var stopwatch = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                this.__item1.PasteIn(treeItem);
                stopwatch.Stop();
                // PasteIn has no return value, so the success log carries only the elapsed time.
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", ___methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", ___methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// The out value is passed straight through from the wrapped paster. Only the boolean
        /// result is logged, never the copied item.
        /// </summary>
        public bool TryGetCopyThatWouldBePastedTo(Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem destinationTreeItem, [System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateCopyableTreeItem copiedTreeItem)
        {
            const string ___methodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard.DwgViewTemplateFamilyFilterTreeItemPaster.TryGetCopyThatWouldBePastedTo";
            
            var builder = new System.Text.StringBuilder();
            builder.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem destinationTreeItem = {destinationTreeItem} ");

            _logger.Debug("{MethodName} is called {Arguments}", ___methodName, builder.ToString());

            var stopwatch = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                // On a false result the out value is whatever the wrapped paster assigned;
                // MaybeNullWhen(false) tells callers it may be null.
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
                const string ___methodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard.DwgViewTemplateFamilyFilterTreeItemPaster.get_TreeItemType";
                
                var builder = new System.Text.StringBuilder();

                // A property getter has no arguments, so the builder stays empty and the entry log
                // shows a blank argument list.
                _logger.Debug("{MethodName} is called {Arguments}", ___methodName, builder.ToString());

                var stopwatch = System.Diagnostics.Stopwatch.StartNew();

                try
                {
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
