/*
 * Wraps a tree-item clipboard and a tree-item paster in logging proxies that pass every call
 * unchanged to the object handed to their constructors. Each member runs the same steps. It builds
 * a constant method name, logs the arguments at debug level, times the inner call with a
 * stopwatch, then logs the return value and elapsed milliseconds. If the inner call throws, the
 * exception is logged as a warning and rethrown, so callers see the same exception they would get
 * without the proxy. Each proxy holds only its logger and the wrapped object, both fixed at
 * construction.
 */
using Eldeza.IfcMapping.Visualization.Implementation.TreeItems;
using Eldeza.IfcMapping.Visualization.TreeItems;
using Eldeza.Interceptors;
using Eldeza.TemplateConfigurationTreeView.CopyPaste;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace Eldeza.IfcMapping.Visualization.Implementation.TreeCopying.Clipboard
{
    /// <summary>
    /// Logging proxy for IConcurrentIfcMappingProfileTreeItemClipboard. Its log names use
    /// ConcurrentIfcMappingProfileTreeItemClipboard, so entries read as calls on that class, not on
    /// the proxy.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentIfcMappingProfileTreeItemClipboard : IConcurrentIfcMappingProfileTreeItemClipboard
    {
        /// <summary>
        /// Passes the copy check to the wrapped clipboard and logs the flag it returns before
        /// handing it back unchanged.
        /// </summary>
        public bool CanCopy(IIfcMappingProfileTreeItem treeItem)
        {
            // The name is built only from nameof parts, so it is a compile-time constant that
            // follows renames of any namespace or type it names.
            const string methodName = $"{nameof(Eldeza)}.{nameof(IfcMapping)}.{nameof(Visualization)}.{nameof(Implementation)}.{nameof(TreeCopying)}.{nameof(Clipboard)}.{nameof(ConcurrentIfcMappingProfileTreeItemClipboard)}.{nameof(CanCopy)}";
            var __logArguments = new StringBuilder();
            // Interpolating treeItem calls its ToString. A null item just leaves the value part of
            // the text empty, and the text records the item as it was on entry, before the inner
            // call can change it.
            __logArguments.Append($"{nameof(Eldeza)}.{nameof(IfcMapping)}.{nameof(Visualization)}.{nameof(TreeItems)}.{nameof(IIfcMappingProfileTreeItem)} {nameof(treeItem)} = {treeItem} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, __logArguments.ToString());

            // Timing starts after the entry log, so argument formatting and logging are not
            // counted in the elapsed time.
            var __stopwatch = Stopwatch.StartNew();
            try
            {
                System.Boolean result = _tableParameterCopyTreeItemClipboard.CanCopy(treeItem);
                // The stopwatch is stopped before the exit log, so the reported milliseconds cover
                // only the inner call. On the exception path it is never stopped and no time is
                // logged.
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, __stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                // A bare throw rethrows the original exception with its stack trace intact, so the
                // proxy does not change what callers catch.
                throw;
            }
        }

        /// <summary>
        /// Same steps as CanCopy, but with no return value, so the exit log carries only the
        /// elapsed time.
        /// </summary>
        public void Copy(IIfcMappingProfileTreeItem treeItem)
        {
            const string methodName = $"{nameof(Eldeza)}.{nameof(IfcMapping)}.{nameof(Visualization)}.{nameof(Implementation)}.{nameof(TreeCopying)}.{nameof(Clipboard)}.{nameof(ConcurrentIfcMappingProfileTreeItemClipboard)}.{nameof(Copy)}";
            var __logArguments = new StringBuilder();
            __logArguments.Append($"{nameof(Eldeza)}.{nameof(IfcMapping)}.{nameof(Visualization)}.{nameof(TreeItems)}.{nameof(IIfcMappingProfileTreeItem)} {nameof(treeItem)} = {treeItem} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, __logArguments.ToString());

            var __stopwatch = Stopwatch.StartNew();
            try
            {
                _tableParameterCopyTreeItemClipboard.Copy(treeItem);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }

        /// <summary>
        /// A generic method with no value parameters, so the arguments builder stays empty and the
        /// entry log shows no arguments. The type argument is passed straight to the inner call but
        /// is not logged.
        /// </summary>
        public Boolean ContainsCopyOfType<TExpectedTreeItem>()
             where TExpectedTreeItem : IIfcMappingProfileTreeItem
        {
            const string methodName = $"{nameof(Eldeza)}.{nameof(IfcMapping)}.{nameof(Visualization)}.{nameof(Implementation)}.{nameof(TreeCopying)}.{nameof(Clipboard)}.{nameof(ConcurrentIfcMappingProfileTreeItemClipboard)}.{nameof(ContainsCopyOfType)}";
            var __logArguments = new StringBuilder();

            _logger.Debug("{MethodName} is called {Arguments}", methodName, __logArguments.ToString());

            var __stopwatch = Stopwatch.StartNew();
            try
            {
                System.Boolean result = _tableParameterCopyTreeItemClipboard.ContainsCopyOfType<TExpectedTreeItem>();
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, __stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }

        /// <summary>
        /// Adds no decision of its own, so true here is exactly what the wrapped clipboard answered
        /// for this destination.
        /// </summary>
        public bool CanPasteIn(IIfcMappingProfileTreeItem treeItem)
        {
            const string methodName = $"{nameof(Eldeza)}.{nameof(IfcMapping)}.{nameof(Visualization)}.{nameof(Implementation)}.{nameof(TreeCopying)}.{nameof(Clipboard)}.{nameof(ConcurrentIfcMappingProfileTreeItemClipboard)}.{nameof(CanPasteIn)}";
            var __logArguments = new StringBuilder();
            __logArguments.Append($"{nameof(Eldeza)}.{nameof(IfcMapping)}.{nameof(Visualization)}.{nameof(TreeItems)}.{nameof(IIfcMappingProfileTreeItem)} {nameof(treeItem)} = {treeItem} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, __logArguments.ToString());

            var __stopwatch = Stopwatch.StartNew();
            try
            {
                System.Boolean result = _tableParameterCopyTreeItemClipboard.CanPasteIn(treeItem);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, __stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }

        /// <summary>
        /// The paste is only as complete as the inner call. If the inner paste throws part way
        /// through, this proxy logs the warning and rethrows without undoing anything.
        /// </summary>
        public void PasteIn(IIfcMappingProfileTreeItem treeItem)
        {
            const string methodName = $"{nameof(Eldeza)}.{nameof(IfcMapping)}.{nameof(Visualization)}.{nameof(Implementation)}.{nameof(TreeCopying)}.{nameof(Clipboard)}.{nameof(ConcurrentIfcMappingProfileTreeItemClipboard)}.{nameof(PasteIn)}";
            var __logArguments = new StringBuilder();
            __logArguments.Append($"{nameof(Eldeza)}.{nameof(IfcMapping)}.{nameof(Visualization)}.{nameof(TreeItems)}.{nameof(IIfcMappingProfileTreeItem)} {nameof(treeItem)} = {treeItem} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, __logArguments.ToString());

            var __stopwatch = Stopwatch.StartNew();
            try
            {
                _tableParameterCopyTreeItemClipboard.PasteIn(treeItem);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }

        /// <summary>
        /// The inner call assigns copy directly, so it carries whatever the wrapped clipboard set,
        /// including null when the result is false, as MaybeNullWhen allows. Only the boolean is
        /// logged, not the copy.
        /// </summary>
        public bool TryGetCopyThatWouldBePastedTo(IIfcMappingProfileTreeItem destinationTreeItem, [MaybeNullWhen(false)] out IIfcMappingProfileCopyableTreeItem copy)
        {
            const string methodName = $"{nameof(Eldeza)}.{nameof(IfcMapping)}.{nameof(Visualization)}.{nameof(Implementation)}.{nameof(TreeCopying)}.{nameof(Clipboard)}.{nameof(ConcurrentIfcMappingProfileTreeItemClipboard)}.{nameof(TryGetCopyThatWouldBePastedTo)}";
            var __logArguments = new StringBuilder();
            __logArguments.Append($"{nameof(Eldeza)}.{nameof(IfcMapping)}.{nameof(Visualization)}.{nameof(TreeItems)}.{nameof(IIfcMappingProfileTreeItem)} {nameof(destinationTreeItem)} = {destinationTreeItem} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, __logArguments.ToString());

            var __stopwatch = Stopwatch.StartNew();
            try
            {
                System.Boolean result = _tableParameterCopyTreeItemClipboard.TryGetCopyThatWouldBePastedTo(destinationTreeItem, out copy);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, __stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }

        /// <summary>
        /// Takes the target as a plain object and casts it to the clipboard interface. An object
        /// that does not implement the interface fails here with InvalidCastException, not on a
        /// later call. Both arguments are guarded before any field is set.
        /// </summary>
        internal CallLoggerForConcurrentIfcMappingProfileTreeItemClipboard(System.Object __value, Prisarix.Common.Logging.ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;
            _tableParameterCopyTreeItemClipboard = (Eldeza.IfcMapping.Visualization.Implementation.TreeCopying.Clipboard.IConcurrentIfcMappingProfileTreeItemClipboard)__value;
        }

        /// <summary>
        /// The single clipboard that every method passes its call to. It is readonly, so one proxy
        /// always talks to the same instance.
        /// </summary>
        private readonly Eldeza.IfcMapping.Visualization.Implementation.TreeCopying.Clipboard.IConcurrentIfcMappingProfileTreeItemClipboard _tableParameterCopyTreeItemClipboard;
        private readonly Prisarix.Common.Logging.ILogger _logger;
    }

    /// <summary>
    /// Logging proxy for IIfcMappingProfileTreeItemPaster, with the same steps as the clipboard
    /// proxy above. Its log names always say IfcMappingProfileClassTranslationRuleTreeItemPaster,
    /// whatever paster instance is wrapped.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForIfcMappingProfileClassTranslationRuleTreeItemPaster : IIfcMappingProfileTreeItemPaster
    {
        /// <summary>
        /// Passes the check to the wrapped paster and returns its answer unchanged.
        /// </summary>
        public bool CanPasteIn(IIfcMappingProfileTreeItem treeItem)
        {
            const string methodName = $"{nameof(Eldeza)}.{nameof(IfcMapping)}.{nameof(Visualization)}.{nameof(Implementation)}.{nameof(TreeCopying)}.{nameof(Clipboard)}.{nameof(IfcMappingProfileClassTranslationRuleTreeItemPaster)}.{nameof(CanPasteIn)}";
            var __logArguments = new StringBuilder();
            __logArguments.Append($"{nameof(Eldeza)}.{nameof(IfcMapping)}.{nameof(Visualization)}.{nameof(TreeItems)}.{nameof(IIfcMappingProfileTreeItem)} {nameof(treeItem)} = {treeItem} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, __logArguments.ToString());

            var __stopwatch = Stopwatch.StartNew();
            try
            {
                System.Boolean result = _tableParameterCopyTreeItemPaster.CanPasteIn(treeItem);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, __stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }

        public void PasteIn(IIfcMappingProfileTreeItem treeItem)
        {
            const string methodName = $"{nameof(Eldeza)}.{nameof(IfcMapping)}.{nameof(Visualization)}.{nameof(Implementation)}.{nameof(TreeCopying)}.{nameof(Clipboard)}.{nameof(IfcMappingProfileClassTranslationRuleTreeItemPaster)}.{nameof(PasteIn)}";
            var __logArguments = new StringBuilder();
            __logArguments.Append($"{nameof(Eldeza)}.{nameof(IfcMapping)}.{nameof(Visualization)}.{nameof(TreeItems)}.{nameof(IIfcMappingProfileTreeItem)} {nameof(treeItem)} = {treeItem} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, __logArguments.ToString());

            var __stopwatch = Stopwatch.StartNew();
            try
            {
                _tableParameterCopyTreeItemPaster.PasteIn(treeItem);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }

        /// <summary>
        /// copiedTreeItem is assigned by the inner paster and passed back as is. The log records
        /// only whether a copy was found.
        /// </summary>
        public bool TryGetCopyThatWouldBePastedTo(IIfcMappingProfileTreeItem destinationTreeItem, [MaybeNullWhen(false)] out IIfcMappingProfileCopyableTreeItem copiedTreeItem)
        {
            const string methodName = $"{nameof(Eldeza)}.{nameof(IfcMapping)}.{nameof(Visualization)}.{nameof(Implementation)}.{nameof(TreeCopying)}.{nameof(Clipboard)}.{nameof(IfcMappingProfileClassTranslationRuleTreeItemPaster)}.{nameof(TryGetCopyThatWouldBePastedTo)}";
            var __logArguments = new StringBuilder();
            __logArguments.Append($"{nameof(Eldeza)}.{nameof(IfcMapping)}.{nameof(Visualization)}.{nameof(TreeItems)}.{nameof(IIfcMappingProfileTreeItem)} {nameof(destinationTreeItem)} = {destinationTreeItem} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, __logArguments.ToString());

            var __stopwatch = Stopwatch.StartNew();
            try
            {
                System.Boolean result = _tableParameterCopyTreeItemPaster.TryGetCopyThatWouldBePastedTo(destinationTreeItem, out copiedTreeItem);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, __stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }

        public Type TreeItemType
        {
            get
            {
                // The getter is logged under the name get_TreeItemType, so property reads appear
                // in the log like method calls. The logged return value is the Type object itself.
                const string methodName = $"{nameof(Eldeza)}.{nameof(IfcMapping)}.{nameof(Visualization)}.{nameof(Implementation)}.{nameof(TreeCopying)}.{nameof(Clipboard)}.{nameof(IfcMappingProfileClassTranslationRuleTreeItemPaster)}.get_{nameof(TreeItemType)}";
                var __logArguments = new StringBuilder();

                _logger.Debug("{MethodName} is called {Arguments}", methodName, __logArguments.ToString());

                var __stopwatch = Stopwatch.StartNew();
                try
                {
                    System.Type result = _tableParameterCopyTreeItemPaster.TreeItemType;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, __stopwatch.ElapsedMilliseconds);
                    return result;
                }
                catch (Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Casts the object to the paster interface the same way the clipboard proxy does, so a
        /// wrong type fails with InvalidCastException at construction.
        /// </summary>
        internal CallLoggerForIfcMappingProfileClassTranslationRuleTreeItemPaster(System.Object __value, Prisarix.Common.Logging.ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;
            _tableParameterCopyTreeItemPaster = (Eldeza.IfcMapping.Visualization.Implementation.TreeCopying.Clipboard.IIfcMappingProfileTreeItemPaster)__value;
        }

        /// <summary>
        /// The wrapped paster that all members call.
        /// </summary>
        private readonly Eldeza.IfcMapping.Visualization.Implementation.TreeCopying.Clipboard.IIfcMappingProfileTreeItemPaster _tableParameterCopyTreeItemPaster;
        private readonly Prisarix.Common.Logging.ILogger _logger;
    }
}
