/*
 * Wraps a context menu dispatcher for family tree items and logs each GetMenuItems call. The
 * arguments are logged at Debug before forwarding. Then either the returned menu items and elapsed
 * milliseconds go to Debug, or the exception goes to Warning and is rethrown. The returned list is
 * passed back unchanged.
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
    internal sealed class CallLoggerForFamilyContextMenuDispatcher : IContextMenuDispatcher<FamilyTreeItem>
    {
        /// <summary>
        /// Unlike the sorter logger, this takes the wrapped dispatcher already typed, so no cast
        /// can fail here.
        /// </summary>
        internal CallLoggerForFamilyContextMenuDispatcher(IContextMenuDispatcher<FamilyTreeItem> __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }

        public global::System.Collections.Generic.IReadOnlyList<ContextMenuItemWithSubMenu> GetMenuItems(global::System.Collections.Generic.IReadOnlyList<FamilyTreeItem> items)
        {
            const string _methodName = "Eldeza.ProjectExplorer.ViewModels.ContextMenu.FamilyContextMenuDispatcher.GetMenuItems";
            var _arguments = new StringBuilder();
            // The items list is written through its ToString(). A null list becomes empty text and
            // is still forwarded.
            _arguments.Append($"System.Collections.Generic.IReadOnlyList<Eldeza.ProjectExplorer.ViewModels.TreeItems.FamilyTreeItem> items = {items} ");
            _logger.Debug("{MethodName} is called {Arguments}", _methodName, _arguments.ToString());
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

                // The bare throw keeps the original stack. No elapsed time is recorded on this
                // path.
                _logger.Warning("{MethodName} throws {@Exception}", _methodName, _exception);
                throw;
            }
        }
        private readonly IContextMenuDispatcher<FamilyTreeItem> __item0;
        private readonly ILogger _logger;
    }
}
