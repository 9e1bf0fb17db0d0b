 /*
  * Wraps an IConcurrentTableViewShapeController so that each of its column, group and filter
  * operations is logged and timed, while the wrapped instance does the actual work. Every method
  * follows the same path. It formats its arguments into one text and writes a Debug entry. It then
  * starts a Stopwatch, forwards the call, and writes a second Debug entry with the elapsed
  * milliseconds and any return value. If the wrapped call throws, the exception is logged at
  * Warning level and rethrown unchanged. The proxy holds no state beyond the wrapped instance and
  * the logger, so it adds no call-order rules of its own.
  */
 using System.Windows;
 using Eldeza.Interceptors;
 using Eldeza.ModelsRepository.DataProvider;
 using Eldeza.TableView.Visualization.Implementation.TreeItems;
 using Prisarix.Common.Logging;

namespace Eldeza.TableView.Visualization.Implementation
{
    /// <summary>
    /// DebuggerStepThrough makes the debugger step through these forwarding bodies instead of
    /// stopping in them. The InterceptorProxyClass attribute from Eldeza.Interceptors tags the
    /// type.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentTableViewShapeController : IConcurrentTableViewShapeController
    {
        /// <summary>
        /// The instance that does the real work. Each method forwards to it exactly once and
        /// returns or rethrows whatever it produces.
        /// </summary>
        private readonly IConcurrentTableViewShapeController __item0;
        /// <summary>
        /// Gets two Debug entries for each call that succeeds, and one Debug plus one Warning entry
        /// for each call that throws.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// Both arguments pass through Guard.ThrowIf.Argument.IsNull before either field is
        /// assigned. The strings given to that check are the parameter names.
        /// </summary>
        internal CallLoggerForConcurrentTableViewShapeController(IConcurrentTableViewShapeController __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull<IConcurrentTableViewShapeController>(__value, "__value");
            Guard.ThrowIf.Argument.IsNull<ILogger>(logger, "logger");
            _logger = logger;
            __item0 = __value;
        }

        /// <summary>
        /// The argument text is built by string interpolation, which calls the item's ToString
        /// before the wrapped call runs, whether or not Debug output is enabled. A null item is
        /// written as empty text. For an item whose ToString returns "Col A", the Arguments value
        /// is the type-qualified label followed by "= Col A ", with a trailing space.
        /// </summary>
        public void AddColumn(TableShapeTreeItem shapeTreeItem)
        {
            // The logged name is this fixed text naming ConcurrentTableViewShapeController, not a
            // value read from the runtime type of __item0. Renaming a class leaves this string as
            // it is.
            string methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentTableViewShapeController.AddColumn";
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            stringBuilder.Append($"Eldeza.TableView.Visualization.Implementation.TreeItems.TableShapeTreeItem shapeTreeItem = {shapeTreeItem} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            // Timing starts only after the first Debug entry is written, so the measured time
            // covers the forwarded call alone, not argument formatting or logging.
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item0.AddColumn(shapeTreeItem);
                // Stopping before logging keeps the logger's own cost out of the reported time.
                // ElapsedMilliseconds is whole milliseconds, so a call taking 0.4 ms is logged as
                // 0.
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception exception)
            {
                // On failure no elapsed time is logged, because the stopwatch reading is written
                // only on the success path.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                // A bare throw rethrows the same exception object with its original stack trace,
                // so callers see exactly what the wrapped controller threw.
                throw;
            }
        }
        /// <summary>
        /// The proxy does no checking of its own. A null or unknown column item is handled or
        /// rejected entirely by __item0, and any exception it raises surfaces here after one
        /// Warning entry.
        /// </summary>
        public void RemoveColumn(TableViewColumnTreeItem item)
        {
            string methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentTableViewShapeController.RemoveColumn";
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            stringBuilder.Append($"Eldeza.TableView.Visualization.Implementation.TreeItems.TableViewColumnTreeItem item = {item} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item0.RemoveColumn(item);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// The work is done by __item0.UpColumn. This wrapper only brackets that call with a
        /// "called" entry and a "returns for N ms" entry.
        /// </summary>
        public void UpColumn(TableViewColumnTreeItem item)
        {
            string methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentTableViewShapeController.UpColumn";
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            stringBuilder.Append($"Eldeza.TableView.Visualization.Implementation.TreeItems.TableViewColumnTreeItem item = {item} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item0.UpColumn(item);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// Like the other void methods, its success entry uses the template without {ReturnValue},
        /// because there is no result to report.
        /// </summary>
        public void DownColumn(TableViewColumnTreeItem item)
        {
            string methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentTableViewShapeController.DownColumn";
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            stringBuilder.Append($"Eldeza.TableView.Visualization.Implementation.TreeItems.TableViewColumnTreeItem item = {item} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item0.DownColumn(item);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// With two parameters, each is appended as its own labelled segment, so the Arguments text
        /// holds both in parameter order: item first, then parentWindow.
        /// </summary>
        public void AddInnerGroup(TableViewConsiderableGroupTreeItem item, Window parentWindow)
        {
            string methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentTableViewShapeController.AddInnerGroup";
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            stringBuilder.Append($"Eldeza.TableView.Visualization.Implementation.TreeItems.TableViewConsiderableGroupTreeItem item = {item} ");
            // The label marks the window as nullable, and a null window renders as empty text
            // after "= ". It is still forwarded exactly as given, so whether null is accepted is
            // decided by __item0.
            stringBuilder.Append($"System.Windows.Window? parentWindow = {parentWindow} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item0.AddInnerGroup(item, parentWindow);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// Takes a TableStructureTreeItem rather than a group item. The argument is logged and
        /// forwarded without any conversion.
        /// </summary>
        public void AddGroup(TableStructureTreeItem item)
        {
            string methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentTableViewShapeController.AddGroup";
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            stringBuilder.Append($"Eldeza.TableView.Visualization.Implementation.TreeItems.TableStructureTreeItem item = {item} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item0.AddGroup(item);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// Whatever __item0 does internally, the proxy writes both Debug entries on every call that
        /// does not throw, including calls where the wrapped method makes no change.
        /// </summary>
        public void AddContentControlGroupIfNeeded(TableStructureTreeItem item)
        {
            string methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentTableViewShapeController.AddContentControlGroupIfNeeded";
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            stringBuilder.Append($"Eldeza.TableView.Visualization.Implementation.TreeItems.TableStructureTreeItem item = {item} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item0.AddContentControlGroupIfNeeded(item);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// Uses the same two-argument layout as AddInnerGroup, with the group segment first and the
        /// window segment second in the Arguments text.
        /// </summary>
        public void RemoveGroup(TableViewConsiderableGroupTreeItem groupItem, Window parentWindow)
        {
            string methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentTableViewShapeController.RemoveGroup";
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            stringBuilder.Append($"Eldeza.TableView.Visualization.Implementation.TreeItems.TableViewConsiderableGroupTreeItem groupItem = {groupItem} ");
            stringBuilder.Append($"System.Windows.Window? parentWindow = {parentWindow} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item0.RemoveGroup(groupItem, parentWindow);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// Returns the wrapped bool unchanged. It is held in result so it can be written into the
        /// success entry under {ReturnValue} before being returned.
        /// </summary>
        public bool CanUpGroup(TableViewConsiderableGroupTreeItem groupItem)
        {
            string methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentTableViewShapeController.CanUpGroup";
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            stringBuilder.Append($"Eldeza.TableView.Visualization.Implementation.TreeItems.TableViewConsiderableGroupTreeItem groupItem = {groupItem} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = __item0.CanUpGroup(groupItem);
                stopwatch.Stop();
                // For a true result that took 2 ms, the entry receives the method name, True and 2
                // as its three template values, in that order.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (System.Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// The proxy does not link this query to DownGroup. It forwards DownGroup whether or not
        /// CanDownGroup was called first or returned false.
        /// </summary>
        public bool CanDownGroup(TableViewConsiderableGroupTreeItem groupItem)
        {
            string methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentTableViewShapeController.CanDownGroup";
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            stringBuilder.Append($"Eldeza.TableView.Visualization.Implementation.TreeItems.TableViewConsiderableGroupTreeItem groupItem = {groupItem} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = __item0.CanDownGroup(groupItem);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (System.Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// As with DownGroup, nothing here consults CanUpGroup. Any precondition on moving the
        /// group is left to __item0.UpGroup.
        /// </summary>
        public void UpGroup(TableViewConsiderableGroupTreeItem groupItem)
        {
            string methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentTableViewShapeController.UpGroup";
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            stringBuilder.Append($"Eldeza.TableView.Visualization.Implementation.TreeItems.TableViewConsiderableGroupTreeItem groupItem = {groupItem} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item0.UpGroup(groupItem);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
        public void DownGroup(TableViewConsiderableGroupTreeItem groupItem)
        {
            string methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentTableViewShapeController.DownGroup";
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            stringBuilder.Append($"Eldeza.TableView.Visualization.Implementation.TreeItems.TableViewConsiderableGroupTreeItem groupItem = {groupItem} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item0.DownGroup(groupItem);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// Takes a filter item and follows the single-argument path used by the column methods: one
        /// labelled segment, one forwarded call.
        /// </summary>
        public void RemoveFilter(TableViewFilterTreeItem filterItem)
        {
            string methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentTableViewShapeController.RemoveFilter";
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            stringBuilder.Append($"Eldeza.TableView.Visualization.Implementation.TreeItems.TableViewFilterTreeItem filterItem = {filterItem} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item0.RemoveFilter(filterItem);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// Its argument text has two segments, item then parentWindow, built the same way as in
        /// AddInnerGroup and RemoveGroup.
        /// </summary>
        public void AddFamilyFilter(TableViewFilterTreeItem item, Window parentWindow)
        {
            string methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentTableViewShapeController.AddFamilyFilter";
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            stringBuilder.Append($"Eldeza.TableView.Visualization.Implementation.TreeItems.TableViewFilterTreeItem item = {item} ");
            stringBuilder.Append($"System.Windows.Window? parentWindow = {parentWindow} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item0.AddFamilyFilter(item, parentWindow);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
}
