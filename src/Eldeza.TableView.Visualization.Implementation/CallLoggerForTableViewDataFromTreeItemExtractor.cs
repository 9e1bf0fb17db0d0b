/*
 * Decorates a tree-item data extractor with call logging. Each of the four lookups passes its tree
 * item straight to the wrapped extractor and returns that result unchanged, null included. Around
 * each call it logs the method name and the item's text at Debug level, then logs the result and
 * the elapsed whole milliseconds. If the inner call throws, it logs the exception at Warning level
 * and rethrows it.
 */
namespace Eldeza.TableView.Visualization.Implementation
{
    using global::Eldeza.TableView.Visualization.TreeItems;
    using global::Prisarix.Common.Logging;
    
    [global::System.Diagnostics.DebuggerStepThrough, global::Eldeza.Interceptors.InterceptorProxyClass]
    internal sealed class CallLoggerForTableViewDataFromTreeItemExtractor : ITableViewDataFromTreeItemExtractor
    {
        /// <summary>
        /// The wrapped extractor, set once in the constructor and guarded against null; all lookups
        /// delegate to it.
        /// </summary>
        private readonly ITableViewDataFromTreeItemExtractor __item0;
        private readonly ILogger _logger;
        /// <summary>
        /// Throws through the guard if either argument is null, before any field is assigned.
        /// </summary>
        internal CallLoggerForTableViewDataFromTreeItemExtractor(ITableViewDataFromTreeItemExtractor __value, ILogger logger)
        {
            global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }
        /// <summary>
        /// A null return from the wrapped extractor is passed on as is, and also logged as the
        /// return value.
        /// </summary>
        public ITableViewGroupCountersProvider? GetTableViewGroupCountersProvider(ITableViewTreeItem treeItem)
        {
            const string __methodName = "Eldeza.TableView.Visualization.Implementation.TableViewDataFromTreeItemExtractor.GetTableViewGroupCountersProvider";
            var __argumentsBuilder = new global::System.Text.StringBuilder();
            // The tree item is formatted with its ToString, so the log text depends on that
            // implementation; a null item formats as empty text and is still forwarded.
            __argumentsBuilder.Append($"Eldeza.TableView.Visualization.TreeItems.ITableViewTreeItem treeItem = {treeItem} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
            // Timing covers only the forwarded call. Whole milliseconds are logged, so a 2.9 ms
            // lookup shows as 2.
            var __sw = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result = __item0.GetTableViewGroupCountersProvider(treeItem);
                __sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __sw.ElapsedMilliseconds);
                return __result;
            }
            catch(global::System.Exception __exception)
            {
                // The exception is logged with no elapsed time and rethrown with its original
                // stack trace.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
        public global::Eldeza.FamiliesExplorer.IFamilyAllowabilityFilter? GetFamilyFilter(ITableViewTreeItem treeItem)
        {
            const string __methodName = "Eldeza.TableView.Visualization.Implementation.TableViewDataFromTreeItemExtractor.GetFamilyFilter";
            var __argumentsBuilder = new global::System.Text.StringBuilder();
            __argumentsBuilder.Append($"Eldeza.TableView.Visualization.TreeItems.ITableViewTreeItem treeItem = {treeItem} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
            var __sw = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result = __item0.GetFamilyFilter(treeItem);
                __sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __sw.ElapsedMilliseconds);
                return __result;
            }
            catch(global::System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
        /// <summary>
        /// Unlike the other lookups, this one takes the narrower group tree-item type and returns
        /// the column map from the wrapped extractor as is.
        /// </summary>
        public global::Prisarix.Collections.WriteProtected.Constant.Dictionary.ConstantDictionary<global::Eldeza.ModelsRepository.DataProvider.InstanceId, string>? GetColumns(ITableViewGroupTreeItem treeItem)
        {
            const string __methodName = "Eldeza.TableView.Visualization.Implementation.TableViewDataFromTreeItemExtractor.GetColumns";
            var __argumentsBuilder = new global::System.Text.StringBuilder();
            __argumentsBuilder.Append($"Eldeza.TableView.Visualization.TreeItems.ITableViewGroupTreeItem treeItem = {treeItem} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
            var __sw = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result = __item0.GetColumns(treeItem);
                __sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __sw.ElapsedMilliseconds);
                return __result;
            }
            catch(global::System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
        /// <summary>
        /// Follows the same pattern: logs, times, forwards the item, and passes a null result
        /// through.
        /// </summary>
        public ITableViewStructureCopier? GetTableViewStructureCopier(ITableViewTreeItem treeItem)
        {
            const string __methodName = "Eldeza.TableView.Visualization.Implementation.TableViewDataFromTreeItemExtractor.GetTableViewStructureCopier";
            var __argumentsBuilder = new global::System.Text.StringBuilder();
            __argumentsBuilder.Append($"Eldeza.TableView.Visualization.TreeItems.ITableViewTreeItem treeItem = {treeItem} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
            var __sw = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result = __item0.GetTableViewStructureCopier(treeItem);
                __sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __sw.ElapsedMilliseconds);
                return __result;
            }
            catch(global::System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
    }
}
