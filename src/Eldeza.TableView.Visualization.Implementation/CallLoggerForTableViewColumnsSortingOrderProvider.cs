 /*
  * Wraps an ITableViewColumnsSortingOrderProvider so that each TryProvide call is logged with its
  * three input arguments, timed, and forwarded to the wrapped provider. The bool outcome and
  * elapsed milliseconds are logged on return, and any exception is logged at Warning level and
  * rethrown.
  */
 using System.Windows;
 using Eldeza.Interceptors;
 using Eldeza.ModelsRepository.DataProvider;
 using Eldeza.TableView.Visualization.TreeItems;
 using Prisarix.Collections.WriteProtected.Constant.List;
 using Prisarix.Common.Logging;

namespace Eldeza.TableView.Visualization.Implementation
{
    [System.Diagnostics.DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForTableViewColumnsSortingOrderProvider : ITableViewColumnsSortingOrderProvider
    {
        /// <summary>
        /// The provider that does the work. The proxy adds no state or checks beyond the
        /// constructor's null guards.
        /// </summary>
        private readonly ITableViewColumnsSortingOrderProvider __item0;
        private readonly ILogger _logger;

        internal CallLoggerForTableViewColumnsSortingOrderProvider(ITableViewColumnsSortingOrderProvider __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull<ITableViewColumnsSortingOrderProvider>(__value, "__value");
            Guard.ThrowIf.Argument.IsNull<ILogger>(logger, "logger");
            _logger = logger;
            __item0 = __value;
        }

        /// <summary>
        /// Only the three input parameters are written to the Arguments text. The out value is not
        /// formatted, because it has no value until the wrapped call returns.
        /// </summary>
        public bool TryProvide(
            System.Windows.Window ownerWindow,
            Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.ModelsRepository.DataProvider.InstanceId> initialOrder,
            Eldeza.TableView.Visualization.TreeItems.ITableViewGroupTreeItem selectedGroupTreeItem,
            out ColumnsSortingOrderOfTreeItem sortingOrderOfTreeItem)
        {
            string methodName = "Eldeza.TableView.Visualization.Implementation.TableViewColumnsSortingOrderProvider.TryProvide";
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            stringBuilder.Append($"System.Windows.Window? ownerWindow = {ownerWindow} ");
            stringBuilder.Append($"Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.ModelsRepository.DataProvider.InstanceId> initialOrder = {initialOrder} ");
            stringBuilder.Append($"Eldeza.TableView.Visualization.TreeItems.ITableViewGroupTreeItem selectedGroupTreeItem = {selectedGroupTreeItem} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The out argument is passed straight through by reference, so the wrapped
                // provider writes directly into the caller's variable. If that call throws, the
                // caller receives the exception instead of a value.
                var result = __item0.TryProvide(ownerWindow, initialOrder, selectedGroupTreeItem, out sortingOrderOfTreeItem);
                stopwatch.Stop();
                // Only the bool result is logged. The sorting order placed in
                // sortingOrderOfTreeItem does not appear in the log.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (System.Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
}
