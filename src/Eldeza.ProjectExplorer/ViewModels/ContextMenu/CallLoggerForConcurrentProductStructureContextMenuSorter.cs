/*
 * Logs calls to a single object that is both a plain sorter and a grouped sorter of
 * product-structure context-menu commands. The wrapper exposes both interfaces and forwards each
 * call to the matching view of that object. Each method logs entry at debug level, times the inner
 * call with a stopwatch, and then logs the result and elapsed milliseconds. On an exception it
 * logs a warning and rethrows. Both fields refer to the same instance, so the wrapper keeps no
 * state of its own.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Collections.Generic;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Eldeza.ContextMenu;
using Eldeza.Interceptors;
using Eldeza.Product.Gui.ViewModels;
using Eldeza.Sorter;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentProductStructureContextMenuSorter : IConcurrentSorter<IContextMenuCommand<ProductStructureItem>>, IConcurrentGroupedSorter<IContextMenuCommand<ProductStructureItem>>
{
    private readonly IConcurrentGroupedSorter<IContextMenuCommand<ProductStructureItem>> __item0;
    private readonly IConcurrentSorter<IContextMenuCommand<ProductStructureItem>> __item1;
    private readonly ILogger _logger;

    /// <summary>
    /// Takes the target as object so one instance can fill both fields. It must implement both
    /// sorter interfaces, or the casts below throw InvalidCastException when the wrapper is built,
    /// not on the first sort.
    /// </summary>
    internal CallLoggerForConcurrentProductStructureContextMenuSorter(object __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        __item0 = (IConcurrentGroupedSorter<IContextMenuCommand<ProductStructureItem>>)__value;
        __item1 = (IConcurrentSorter<IContextMenuCommand<ProductStructureItem>>)__value;
    }

    public ConstantList<GroupedItem<IContextMenuCommand<ProductStructureItem>>> SortWithGroups(ReadOnlyList<IContextMenuCommand<ProductStructureItem>> items)
    {
        var __methodName__ = "Eldeza.ProjectExplorer.ViewModels.ContextMenu.ConcurrentProductStructureContextMenuSorter.SortWithGroups";

        var __args__ = new StringBuilder();
        // Unlike Sort, this text never renders the list, so the log carries only the parameter
        // description.
        __args__.Append("Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<Eldeza.ContextMenu.IContextMenuCommand<Eldeza.Product.Gui.ViewModels.ProductStructureItem>> items = RefLike type without ToString() method ");

        _logger.Debug("{MethodName} is called {Arguments}", __methodName__, __args__.ToString());

        var __stopWatch__ = Stopwatch.StartNew();

        try
        {
            var __result__ = __item0.SortWithGroups(items);

            __stopWatch__.Stop();

            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName__, __result__, __stopWatch__.ElapsedMilliseconds);

            return __result__;
        }
        catch (Exception __e__)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName__, __e__);

            throw;
        }
    }

    public IReadOnlyList<IContextMenuCommand<ProductStructureItem>> Sort(IReadOnlyList<IContextMenuCommand<ProductStructureItem>> items)
    {
        var __methodName__ = "Eldeza.ProjectExplorer.ViewModels.ContextMenu.ConcurrentProductStructureContextMenuSorter.Sort";

        var __args__ = new StringBuilder();
        // Interpolation puts the list's ToString result into the log text; a null list renders as
        // empty text.
        __args__.Append($"System.Collections.Generic.IReadOnlyList<Eldeza.ContextMenu.IContextMenuCommand<Eldeza.Product.Gui.ViewModels.ProductStructureItem>> items = {items} ");

        _logger.Debug("{MethodName} is called {Arguments}", __methodName__, __args__.ToString());

        var __stopWatch__ = Stopwatch.StartNew();

        try
        {
            // The elapsed time covers only the inner Sort, because the watch starts after the
            // entry log and stops before the return log.
            var __result__ = __item1.Sort(items);

            __stopWatch__.Stop();

            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName__, __result__, __stopWatch__.ElapsedMilliseconds);

            return __result__;
        }
        catch (Exception __e__)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName__, __e__);

            throw;
        }
    }
}
