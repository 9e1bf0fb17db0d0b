/*
 * Wraps one object that is both a grouped sorter and a plain sorter of project explorer context
 * menu commands, and logs each call to it. Each method logs the call at Debug, times the forwarded
 * call with a stopwatch, logs the result and the elapsed milliseconds at Debug, and returns the
 * inner result unchanged. A thrown exception is logged at Warning and rethrown. The logged method
 * names refer to ConcurrentProjectExplorerCommandSorter rather than to this class.
 */
using Eldeza.ContextMenu;
using Eldeza.Interceptors;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.Sorter;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Logging;
using System.Diagnostics;
using System.Text;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu
{
    [InterceptorProxyClass]
    [DebuggerStepThrough]
    internal sealed class CallLoggerForConcurrentProjectExplorerCommandSorter : IConcurrentGroupedSorter<IContextMenuCommand<IProjectExplorerTreeItem>>, IConcurrentSorter<IContextMenuCommand<IProjectExplorerTreeItem>>
    {
        /// <summary>
        /// Both fields come from the same instance by casting. If __value lacks either interface,
        /// the cast throws InvalidCastException here, so a mismatch shows at construction rather
        /// than on the first call.
        /// </summary>
        internal CallLoggerForConcurrentProjectExplorerCommandSorter(object __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = (IConcurrentGroupedSorter<IContextMenuCommand<IProjectExplorerTreeItem>>)__value;
            __item1 = (IConcurrentSorter<IContextMenuCommand<IProjectExplorerTreeItem>>)__value;
        }

        public ConstantList<GroupedItem<IContextMenuCommand<IProjectExplorerTreeItem>>> SortWithGroups(ReadOnlyList<IContextMenuCommand<IProjectExplorerTreeItem>> items)
        {
            // This fixed name is used as the MethodName value in every log entry for this method.
            const string _methodName = "Eldeza.ProjectExplorer.ViewModels.ContextMenu.ConcurrentProjectExplorerCommandSorter.SortWithGroups";
            var _arguments = new StringBuilder();
            // Only the parameter type and fixed text are appended here. The contents of items are
            // never written, unlike in Sort.
            _arguments.Append("Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<Eldeza.ContextMenu.IContextMenuCommand<Eldeza.ProjectExplorer.ViewModels.TreeItems.IProjectExplorerTreeItem>> items = RefLike type without ToString() method ");
            _logger.Debug("{MethodName} is called {Arguments}", _methodName, _arguments.ToString());
            // The stopwatch starts after the entry log, so the elapsed time covers only the inner
            // call and not the logging before it.
            var _stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var _result = __item0.SortWithGroups(items);
                _stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", _methodName, _result, _stopwatch.ElapsedMilliseconds);
                return _result;

            }
            catch (System.Exception _exception)
            {

                // The stopwatch is left running on this path and no elapsed time is logged. The
                // bare throw rethrows the original exception with its stack trace.
                _logger.Warning("{MethodName} throws {@Exception}", _methodName, _exception);
                throw;
            }
        }
        public global::System.Collections.Generic.IReadOnlyList<IContextMenuCommand<IProjectExplorerTreeItem>> Sort(global::System.Collections.Generic.IReadOnlyList<IContextMenuCommand<IProjectExplorerTreeItem>> items)
        {
            const string _methodName = "Eldeza.ProjectExplorer.ViewModels.ContextMenu.ConcurrentProjectExplorerCommandSorter.Sort";
            var _arguments = new StringBuilder();
            // Interpolating items writes whatever the list's ToString() returns. A null list
            // becomes empty text.
            _arguments.Append($"System.Collections.Generic.IReadOnlyList<Eldeza.ContextMenu.IContextMenuCommand<Eldeza.ProjectExplorer.ViewModels.TreeItems.IProjectExplorerTreeItem>> items = {items} ");
            _logger.Debug("{MethodName} is called {Arguments}", _methodName, _arguments.ToString());
            var _stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // This forwards to the second cast of the same object, so Sort and SortWithGroups
                // reach one implementation through two interfaces.
                var _result = __item1.Sort(items);
                _stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", _methodName, _result, _stopwatch.ElapsedMilliseconds);
                return _result;

            }
            catch (System.Exception _exception)
            {

                _logger.Warning("{MethodName} throws {@Exception}", _methodName, _exception);
                throw;
            }
        }
        private readonly IConcurrentGroupedSorter<IContextMenuCommand<IProjectExplorerTreeItem>> __item0;
        private readonly IConcurrentSorter<IContextMenuCommand<IProjectExplorerTreeItem>> __item1;
        private readonly ILogger _logger;
    }
}
