/*
 * Wraps the context menu dispatcher for project explorer tree items and logs each GetMenuItems
 * call. It logs the items at Debug, then forwards and times the call. It then logs the returned
 * menu items and elapsed milliseconds at Debug. If the inner dispatcher throws, the exception is
 * logged at Warning and rethrown unchanged.
 */
using Eldeza.ContextMenu;
using Eldeza.Interceptors;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.Windows.Input.ContextMenu;
using Prisarix.Common.Logging;
using System.Diagnostics;
using System.Text;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu
{
    [InterceptorProxyClass]
    [DebuggerStepThrough]
    internal sealed class CallLoggerForProjectExplorerContextMenuDispatcher : IContextMenuDispatcher<IProjectExplorerTreeItem>
    {
        internal CallLoggerForProjectExplorerContextMenuDispatcher(IContextMenuDispatcher<IProjectExplorerTreeItem> __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }

        public global::System.Collections.Generic.IReadOnlyList<ContextMenuItemWithSubMenu> GetMenuItems(global::System.Collections.Generic.IReadOnlyList<IProjectExplorerTreeItem> items)
        {
            const string _methodName = "Eldeza.ProjectExplorer.ViewModels.ContextMenu.ProjectExplorerContextMenuDispatcher.GetMenuItems";
            var _arguments = new StringBuilder();
            // Interpolation uses the list's ToString(). A null list is logged as empty text and is
            // still forwarded.
            _arguments.Append($"System.Collections.Generic.IReadOnlyList<Eldeza.ProjectExplorer.ViewModels.TreeItems.IProjectExplorerTreeItem> items = {items} ");
            _logger.Debug("{MethodName} is called {Arguments}", _methodName, _arguments.ToString());
            // The stopwatch is stopped only on success, so the timing appears only in the success
            // entry.
            var _stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var _result = __item0.GetMenuItems(items);
                _stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", _methodName, _result, _stopwatch.ElapsedMilliseconds);
                return _result;

            }
            catch (System.Exception _exception)
            {

                // Warning is used here, as in the other synchronous loggers. The exception object
                // fills the template's last placeholder.
                _logger.Warning("{MethodName} throws {@Exception}", _methodName, _exception);
                throw;
            }
        }
        private readonly IContextMenuDispatcher<IProjectExplorerTreeItem> __item0;
        private readonly ILogger _logger;
    }
}
