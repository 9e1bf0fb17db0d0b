/*
 * Wraps one sorter object that implements both the grouped and the plain concurrent sorter
 * interfaces, and logs every call made through either one. Each method writes a debug entry naming
 * the method and its arguments, then times the inner call with a stopwatch. It logs the result
 * with the elapsed milliseconds and returns that result unchanged. If the inner call throws, the
 * exception is logged as a warning and rethrown. Both fields point to the same object, so its
 * grouped and plain sorting share whatever state it holds.
 */
using Eldeza.ContextMenu;
using Eldeza.Functional;
using Eldeza.IfcMapping.Visualization.TreeItems;
using Eldeza.Interceptors;
using Eldeza.Sorter;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;

namespace Eldeza.IfcMapping.Visualization.Implementation.ContextMenu
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentIfcMappingProfileContextMenuSorter : IConcurrentSorter<IContextMenuCommand<IIfcMappingProfileTreeItem>>, IConcurrentGroupedSorter<IContextMenuCommand<IIfcMappingProfileTreeItem>>
    {
        private readonly IConcurrentGroupedSorter<IContextMenuCommand<IIfcMappingProfileTreeItem>> __item0;
        private readonly IConcurrentSorter<IContextMenuCommand<IIfcMappingProfileTreeItem>> __item1;
        private readonly ILogger _logger;

        /// <summary>
        /// The logger must be given before any call, because both methods log before and after
        /// delegating.
        /// </summary>
        internal CallLoggerForConcurrentIfcMappingProfileContextMenuSorter(object __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value);
            Guard.ThrowIf.Argument.IsNull(logger);

            _logger = logger;
            // Both casts are explicit casts from object, so a value that lacks either interface
            // throws InvalidCastException here rather than on the first sort.
            __item0 = (IConcurrentGroupedSorter<IContextMenuCommand<IIfcMappingProfileTreeItem>>)__value;
            __item1 = (IConcurrentSorter<IContextMenuCommand<IIfcMappingProfileTreeItem>>)__value;
        }

        public Prisarix.Collections.WriteProtected.Constant.List.ConstantList<GroupedItem<IContextMenuCommand<IIfcMappingProfileTreeItem>>> SortWithGroups(ReadOnlyList<IContextMenuCommand<IIfcMappingProfileTreeItem>> items)
        {
            var __methodName__ = "Eldeza.IfcMapping.Visualization.Implementation.ContextMenu.ConcurrentIfcMappingProfileContextMenuSorter.SortWithGroups";
            var __arguments__ = new System.Text.StringBuilder();
            // The items are not interpolated here, so the log shows fixed placeholder text for
            // this argument instead of the list contents, unlike Sort below.
            __arguments__.Append(@$"Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<Eldeza.ContextMenu.IContextMenuCommand<Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem>> {nameof (items)} = RefLike type without ToString() method ");

            _logger.Debug("{MethodName} is called {Arguments}", __methodName__, __arguments__.ToString());

            // The stopwatch starts after the entry log and stops right after the inner call, so
            // the reported milliseconds cover only the delegated sort.
            var __stopwatch__ = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                var __result__ = __item0.SortWithGroups(items);
                __stopwatch__.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName__, __result__, __stopwatch__.ElapsedMilliseconds);
                return __result__;
            }
            catch (Exception __exception__)
            {
                // A failing call logs no elapsed time; the exception is passed as a structured
                // value, and the bare throw keeps its original stack trace.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName__, __exception__);
                throw;
            }
        }

        public System.Collections.Generic.IReadOnlyList<IContextMenuCommand<IIfcMappingProfileTreeItem>> Sort(System.Collections.Generic.IReadOnlyList<IContextMenuCommand<IIfcMappingProfileTreeItem>> items)
        {
            var __methodName__ = "Eldeza.IfcMapping.Visualization.Implementation.ContextMenu.ConcurrentIfcMappingProfileContextMenuSorter.Sort";
            var __arguments__ = new System.Text.StringBuilder();
            // Interpolating items calls its ToString, so a list type that does not override it
            // logs only its type name, not its elements.
            __arguments__.Append(@$"System.Collections.Generic.IReadOnlyList<Eldeza.ContextMenu.IContextMenuCommand<Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem>> {nameof (items)} = {items} ");

            _logger.Debug("{MethodName} is called {Arguments}", __methodName__, __arguments__.ToString());

            var __stopwatch__ = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                var __result__ = __item1.Sort(items);
                __stopwatch__.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName__, __result__, __stopwatch__.ElapsedMilliseconds);
                return __result__;
            }
            catch (Exception __exception__)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName__, __exception__);
                throw;
            }
        }
    }
}
