/*
 * Wraps a grouped sorter of family context-menu commands so that each SortWithGroups call is
 * logged. It writes a debug entry before delegating, and a second debug entry with the result and
 * elapsed milliseconds afterwards. If the inner sorter throws, it logs a warning with the
 * exception and rethrows it unchanged. The wrapped sorter and the logger are fixed at
 * construction, and both must be non-null.
 */
using System;
using System.Diagnostics;
using System.Text;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Eldeza.ContextMenu;
using Eldeza.Interceptors;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.Sorter;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentFamilyContextMenuSorter : IConcurrentGroupedSorter<IContextMenuCommand<FamilyTreeItem>>
{
    private readonly IConcurrentGroupedSorter<IContextMenuCommand<FamilyTreeItem>> __item0;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentFamilyContextMenuSorter(IConcurrentGroupedSorter<IContextMenuCommand<FamilyTreeItem>> __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        __item0 = __value;
    }

    public ConstantList<GroupedItem<IContextMenuCommand<FamilyTreeItem>>> SortWithGroups(ReadOnlyList<IContextMenuCommand<FamilyTreeItem>> items)
    {
        var __methodName__ = "Eldeza.ProjectExplorer.ViewModels.ContextMenu.ConcurrentFamilyContextMenuSorter.SortWithGroups";

        var __args__ = new StringBuilder();
        // The argument text is fixed and never includes the list's contents, so the entry log
        // shows only the parameter's type and name.
        __args__.Append("Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<Eldeza.ContextMenu.IContextMenuCommand<Eldeza.ProjectExplorer.ViewModels.TreeItems.FamilyTreeItem>> items = RefLike type without ToString() method ");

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

            // A bare throw keeps the original stack trace, so callers see the same failure they
            // would see without the wrapper.
            throw;
        }
    }
}
