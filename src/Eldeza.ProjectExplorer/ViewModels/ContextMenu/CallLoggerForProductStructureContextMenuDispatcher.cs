/*
 * Wraps a context menu dispatcher for product structure items and logs each GetMenuItems call
 * around forwarding it. The entry with the items is logged at Debug and the inner call is timed.
 * The returned menu items and elapsed milliseconds then go to Debug; an exception goes to Warning
 * and is rethrown. The result is returned unchanged.
 */
using Eldeza.ContextMenu;
using Eldeza.Interceptors;
using Eldeza.Product.Gui.ViewModels;
using Eldeza.Windows.Input.ContextMenu;
using Prisarix.Common.Logging;
using System.Diagnostics;
using System.Text;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu
{
    [InterceptorProxyClass]
    [DebuggerStepThrough]
    internal sealed class CallLoggerForProductStructureContextMenuDispatcher : IContextMenuDispatcher<ProductStructureItem>
    {
        /// <summary>
        /// The wrapped dispatcher arrives already typed, so unlike the sorter logger no cast is
        /// needed.
        /// </summary>
        internal CallLoggerForProductStructureContextMenuDispatcher(IContextMenuDispatcher<ProductStructureItem> __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }

        public global::System.Collections.Generic.IReadOnlyList<ContextMenuItemWithSubMenu> GetMenuItems(global::System.Collections.Generic.IReadOnlyList<ProductStructureItem> items)
        {
            // The logged name is ProductStructureContextMenuDispatcher, not the name of this
            // logging class.
            const string _methodName = "Eldeza.ProjectExplorer.ViewModels.ContextMenu.ProductStructureContextMenuDispatcher.GetMenuItems";
            var _arguments = new StringBuilder();
            _arguments.Append($"System.Collections.Generic.IReadOnlyList<Eldeza.Product.Gui.ViewModels.ProductStructureItem> items = {items} ");
            _logger.Debug("{MethodName} is called {Arguments}", _methodName, _arguments.ToString());
            var _stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The elapsed time logged after this covers only this forwarded call.
                var _result = __item0.GetMenuItems(items);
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
        private readonly IContextMenuDispatcher<ProductStructureItem> __item0;
        private readonly ILogger _logger;
    }
}
