/*
 * Wraps one object that implements both concurrent sorter interfaces and logs every call made
 * through it. Each method builds a text for its argument and logs it at debug level with the
 * wrapped class's method name. It then times the forwarded call with a Stopwatch and logs the
 * result with the elapsed milliseconds. If the forwarded call throws, it logs a warning with the
 * exception and rethrows it unchanged. The constructor casts the same object to both interfaces,
 * so an object missing either one fails there with an InvalidCastException.
 */
using Eldeza.Interceptors;
using Eldeza.Sorter;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Logging;
using Prisarix.Common.Guard;
using Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System;
using Eldeza.ContextMenu;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.ContextMenu;

/// <summary>
/// The debugger steps over these members, so stepping into a call lands in the wrapped sorter
/// rather than in this logging code.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentDwgViewTemplateContextMenuSorter :
    IConcurrentSorter<IContextMenuCommand<IDwgViewTemplateTreeItem>>,
    IConcurrentGroupedSorter<IContextMenuCommand<IDwgViewTemplateTreeItem>>
{
    /// <summary>
    /// Both fields hold the same instance as two interface views: SortWithGroups goes through this
    /// one and Sort through the next.
    /// </summary>
    private readonly IConcurrentGroupedSorter<IContextMenuCommand<IDwgViewTemplateTreeItem>> __item0;
    private readonly IConcurrentSorter<IContextMenuCommand<IDwgViewTemplateTreeItem>> __item1;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentDwgViewTemplateContextMenuSorter(object __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

        _logger = logger;
        // The object is checked for null first and only then cast, so a null argument throws the
        // guard's exception rather than an invalid cast.
        __item0 = (IConcurrentGroupedSorter<IContextMenuCommand<IDwgViewTemplateTreeItem>>)__value;
        __item1 = (IConcurrentSorter<IContextMenuCommand<IDwgViewTemplateTreeItem>>)__value;
    }

    #region Implementation of IConcurrentSorter<IContextMenuCommand<IDwgViewTemplateTreeItem>>
    
    public ConstantList<GroupedItem<IContextMenuCommand<IDwgViewTemplateTreeItem>>> SortWithGroups(ReadOnlyList<IContextMenuCommand<IDwgViewTemplateTreeItem>> items)
    {
        // The name logged is the wrapped sorter's, not this proxy's, so log entries read as calls
        // to the real sorter.
        var methodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.ContextMenu.ConcurrentDwgViewTemplateContextMenuSorter.SortWithGroups";
        var arguments = new StringBuilder();
        // The list's contents are never rendered here: the argument text is a fixed placeholder.
        arguments.Append("Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<Eldeza.ContextMenu.IContextMenuCommand<Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem>> items = RefLike type without ToString() method ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var timer = Stopwatch.StartNew();
        try
        {
            var value = __item0.SortWithGroups(items);
            // The timer stops before the result is logged, so the reported time covers only the
            // wrapped call. On the exception path the time is not logged.
            timer.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, value, timer.ElapsedMilliseconds);
            return value;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            // A bare throw keeps the original stack trace, so callers see the same exception the
            // wrapped sorter raised.
            throw;
        }
    }

    public IReadOnlyList<IContextMenuCommand<IDwgViewTemplateTreeItem>> Sort(IReadOnlyList<IContextMenuCommand<IDwgViewTemplateTreeItem>> items)
    {
        var methodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.ContextMenu.ConcurrentDwgViewTemplateContextMenuSorter.Sort";
        var arguments = new StringBuilder();
        // The list is rendered through string interpolation, which calls its ToString; a null list
        // gives an empty value instead of throwing.
        arguments.Append($"System.Collections.Generic.IReadOnlyList<Eldeza.ContextMenu.IContextMenuCommand<Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems.IDwgViewTemplateTreeItem>> items = {items} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var timer = Stopwatch.StartNew();
        try
        {
            var value = __item1.Sort(items);
            timer.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, value, timer.ElapsedMilliseconds);
            return value;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    #endregion
}
