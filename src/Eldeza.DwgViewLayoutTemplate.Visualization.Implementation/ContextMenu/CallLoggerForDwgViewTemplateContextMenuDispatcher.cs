/*
 * Wraps a context menu dispatcher and logs each GetMenuItems call. It logs the method name and
 * argument text at debug level, times the forwarded call and logs the returned menu items with the
 * elapsed milliseconds. If the call throws, it logs a warning and rethrows. The wrapped dispatcher
 * arrives already typed, so no cast is needed.
 */
using Eldeza.ContextMenu;
using Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems;
using Eldeza.Interceptors;
using Eldeza.Windows.Input.ContextMenu;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.ContextMenu;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForDwgViewTemplateContextMenuDispatcher : IContextMenuDispatcher<IDwgViewTemplateTreeItem>
{
    private readonly IContextMenuDispatcher<IDwgViewTemplateTreeItem> __item0;
    private readonly ILogger _logger;

    /// <summary>
    /// Both arguments are required; either one being null throws at construction, before any field
    /// is set.
    /// </summary>
    internal CallLoggerForDwgViewTemplateContextMenuDispatcher(IContextMenuDispatcher<IDwgViewTemplateTreeItem> __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

        _logger = logger;
        __item0 = __value;
    }

    #region Implementation of IContextMenuDispatcher<IDwgViewTemplateTreeItem>

    public IReadOnlyList<ContextMenuItemWithSubMenu> GetMenuItems(IReadOnlyList<IDwgViewTemplateTreeItem> items)
    {
        var methodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.ContextMenu.DwgViewTemplateContextMenuDispatcher.GetMenuItems";
        var arguments = new StringBuilder();
        // The items list is rendered through its ToString by interpolation; a null list gives
        // empty text rather than an exception.
        arguments.Append($"System.Collections.Generic.IReadOnlyList<Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem> items = {items} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var timer = Stopwatch.StartNew();
        try
        {
            var value = __item0.GetMenuItems(items);
            // Stopping before the log call keeps logging time out of the reported milliseconds.
            timer.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, value, timer.ElapsedMilliseconds);
            return value;
        }
        catch (Exception exception)
        {
            // The exception is logged as a structured value and then rethrown with its original
            // stack.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    #endregion
}
