/*
 * Provides the shared base for the typed DWG view template pasters and a logging wrapper around
 * the concurrent tree item clipboard. The base fixes the tree item and copyable item types for the
 * generic paster, exposes itself as an IDwgViewTemplateTreeItemPaster, and rejects null
 * dependencies. The wrapper forwards each clipboard operation to the object it wraps: copy checks,
 * copying, type queries, paste checks, pasting and paste previews. For each forwarded call it logs
 * entry arguments, the result with elapsed milliseconds, or a warning with the exception before
 * rethrowing. The wrapper holds no state beyond its references to the wrapped clipboard and the
 * logger.
 */
using System;

using Eldeza.Clipboard;
using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization;
using Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems;
using Eldeza.TemplateConfigurationTreeView.CopyPaste;
using Prisarix.Common.Logging;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard
{
    /// <summary>
    /// TTreeItem is the concrete node type a derived paster accepts. The class constraint and the
    /// IDwgViewTemplateTreeItem bound keep it a reference type within this tree's item family.
    /// </summary>
    internal abstract class DwgViewTemplateTreeItemPasterBase<TTreeItem> :
        TreeItemPasterBase<IDwgViewTemplateTreeItem, IDwgViewTemplateCopyableTreeItem, TTreeItem>, IDwgViewTemplateTreeItemPaster
        where TTreeItem : class, IDwgViewTemplateTreeItem
    {
        /// <summary>
        /// Both dependencies are passed to the generic base unchanged.
        /// </summary>
        protected DwgViewTemplateTreeItemPasterBase(IConcurrentCustomClipboard clipboard, IDwgViewTemplateSerializationContextProvider serializationContextProvider) : base(clipboard, serializationContextProvider)
        {
            // The base constructor call runs before this body, so these checks happen after the
            // base has already received the arguments. Either null argument then makes
            // construction throw.
            Guard.ThrowIf.Argument.IsNull(clipboard, nameof(clipboard));
            Guard.ThrowIf.Argument.IsNull(serializationContextProvider, nameof(serializationContextProvider));
        }        
    }

    /// <summary>
    /// Each member logs its call at Debug level with the argument text and starts a Stopwatch. It
    /// forwards the call through __item1, then logs the result and elapsed milliseconds. An
    /// exception is logged as a Warning and rethrown unchanged.
    /// </summary>
    [Eldeza.Interceptors.InterceptorProxyClassAttribute]
    [System.Diagnostics.DebuggerStepThrough]
    internal sealed class CallLoggerForConcurrentDwgViewTemplateTreeItemClipboard : Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard.IConcurrentDwgViewTemplateTreeItemClipboard
    {
        private readonly Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard.IConcurrentDwgViewTemplateTreeItemClipboard __item0;
        /// <summary>
        /// All clipboard operations are forwarded through this generic clipboard reference.
        /// </summary>
        private readonly Eldeza.TemplateConfigurationTreeView.CopyPaste.IConcurrentTreeItemClipboard<Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem, Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateCopyableTreeItem> __item1;
        private readonly Prisarix.Common.Logging.ILogger _logger;

        /// <summary>
        /// After the null checks, __value must implement both clipboard interfaces; otherwise one
        /// of the casts throws InvalidCastException and no wrapper is created.
        /// </summary>
        internal CallLoggerForConcurrentDwgViewTemplateTreeItemClipboard(object __value, Prisarix.Common.Logging.ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
 
            _logger = logger;
            __item0 = (Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard.IConcurrentDwgViewTemplateTreeItemClipboard)__value;
            __item1 = (Eldeza.TemplateConfigurationTreeView.CopyPaste.IConcurrentTreeItemClipboard<Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem, Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateCopyableTreeItem>)__value;
        }

        /// <summary>
        /// Reports whether the wrapped clipboard accepts the given item for copying, logging the
        /// answer and the time taken.
        /// </summary>
        public bool CanCopy(Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem treeItem)
        {
            const string ___methodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard.ConcurrentDwgViewTemplateTreeItemClipboard.CanCopy";
            
            var builder = new System.Text.StringBuilder();
            builder.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem treeItem = {treeItem} ");

            _logger.Debug("{MethodName} is called {Arguments}", ___methodName, builder.ToString());

            var stopwatch = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                bool ___returnValue = this.__item1.CanCopy(treeItem);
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

        /// <summary>
        /// Copy returns nothing, so only the duration is logged when it succeeds.
        /// </summary>
        public void Copy(Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem treeItem)
        {
            const string ___methodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard.ConcurrentDwgViewTemplateTreeItemClipboard.Copy";
            
            var builder = new System.Text.StringBuilder();
            builder.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem treeItem = {treeItem} ");

            _logger.Debug("{MethodName} is called {Arguments}", ___methodName, builder.ToString());

            var stopwatch = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                this.__item1.Copy(treeItem);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", ___methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", ___methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// The type argument is passed through to the wrapped clipboard, but the argument text
        /// stays empty. The log therefore does not say which node type was queried.
        /// </summary>
        public bool ContainsCopyOfType<TExpectedTreeItem>() where TExpectedTreeItem : Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem
        {
            const string ___methodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard.ConcurrentDwgViewTemplateTreeItemClipboard.ContainsCopyOfType";
            
            var builder = new System.Text.StringBuilder();

            _logger.Debug("{MethodName} is called {Arguments}", ___methodName, builder.ToString());

            var stopwatch = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                bool ___returnValue = this.__item1.ContainsCopyOfType<TExpectedTreeItem>();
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

        /// <summary>
        /// Forwards the paste check for the given destination and logs the boolean it returns.
        /// </summary>
        public bool CanPasteIn(Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem treeItem)
        {
            const string ___methodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard.ConcurrentDwgViewTemplateTreeItemClipboard.CanPasteIn";
            
            var builder = new System.Text.StringBuilder();
            builder.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem treeItem = {treeItem} ");

            _logger.Debug("{MethodName} is called {Arguments}", ___methodName, builder.ToString());

            var stopwatch = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                bool ___returnValue = this.__item1.CanPasteIn(treeItem);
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

        /// <summary>
        /// Forwards the paste and logs only its duration on success; failures are logged as
        /// warnings and rethrown.
        /// </summary>
        public void PasteIn(Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem treeItem)
        {
            const string ___methodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard.ConcurrentDwgViewTemplateTreeItemClipboard.PasteIn";
            
            var builder = new System.Text.StringBuilder();
            builder.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem treeItem = {treeItem} ");

            _logger.Debug("{MethodName} is called {Arguments}", ___methodName, builder.ToString());

            var stopwatch = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                this.__item1.PasteIn(treeItem);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", ___methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", ___methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// The copy comes from the wrapped clipboard through the out parameter and is returned
        /// untouched. The log records the boolean but not the copy itself.
        /// </summary>
        public bool TryGetCopyThatWouldBePastedTo(Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem destinationTreeItem, [System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateCopyableTreeItem copy)
        {
            const string ___methodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard.ConcurrentDwgViewTemplateTreeItemClipboard.TryGetCopyThatWouldBePastedTo";
            
            var builder = new System.Text.StringBuilder();
            builder.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem destinationTreeItem = {destinationTreeItem} ");

            _logger.Debug("{MethodName} is called {Arguments}", ___methodName, builder.ToString());

            var stopwatch = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                // When this returns false, the out value is whatever the wrapped clipboard
                // assigned, and MaybeNullWhen(false) lets it be null.
                bool ___returnValue = this.__item1.TryGetCopyThatWouldBePastedTo(destinationTreeItem, out copy);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", ___methodName, ___returnValue, stopwatch.ElapsedMilliseconds);
                return ___returnValue;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", ___methodName, exception);
                // A bare throw keeps the original stack trace, so callers see exactly what the
                // wrapped clipboard threw.
                throw;
            }
        }
    }

}
