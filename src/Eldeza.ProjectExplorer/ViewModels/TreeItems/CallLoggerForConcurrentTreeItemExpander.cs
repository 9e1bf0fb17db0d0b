/*
 * Wraps an object that is both an IConcurrentTreeItemExpander and an IDisposable, and logs each of
 * its three calls. Each call logs its arguments at Debug, forwards to the wrapped object, logs the
 * elapsed milliseconds on return and logs any exception at Warning before rethrowing it. The
 * single constructor argument is cast to both interfaces, so both fields refer to the same object,
 * and setup calls go through one field while disposal goes through the other.
 */
namespace Eldeza.ProjectExplorer.ViewModels.TreeItems
{
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    internal sealed class CallLoggerForConcurrentTreeItemExpander : global::System.IDisposable, global::Eldeza.ProjectExplorer.ViewModels.TreeItems.IConcurrentTreeItemExpander
    {
        private readonly global::Eldeza.ProjectExplorer.ViewModels.TreeItems.IConcurrentTreeItemExpander __item0;
        private readonly global::System.IDisposable __item1;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        /// <summary>
        /// __value is taken as object so one instance can fill both fields; if it lacks either
        /// interface, the casts below throw InvalidCastException and construction fails.
        /// </summary>
        internal CallLoggerForConcurrentTreeItemExpander (
            object __value,
            global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            this._logger = logger;
            this.__item0 = ((global::Eldeza.ProjectExplorer.ViewModels.TreeItems.IConcurrentTreeItemExpander)__value);
            this.__item1 = ((global::System.IDisposable)__value);
        }

        public void SetupTreeItem (global::Eldeza.ProjectExplorer.ViewModels.TreeItems.CategorizedTreeItem treeItem)
        {
            var methodName = "Eldeza.ProjectExplorer.ViewModels.TreeItems.ConcurrentTreeItemExpander.SetupTreeItem";
            var argumentsOfInterceptorScope__ = new global::System.Text.StringBuilder();
            argumentsOfInterceptorScope__.Append(
                $"Eldeza.ProjectExplorer.ViewModels.TreeItems.CategorizedTreeItem treeItem = {treeItem} ");
            this._logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsOfInterceptorScope__.ToString());
            var __watcher = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                this.__item0.SetupTreeItem(
                    treeItem: treeItem);
                // The stopwatch is stopped before the return is logged, so the reported time does
                // not include that log call.
                __watcher.Stop();
                this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, __watcher.ElapsedMilliseconds);
            }
            catch (global::System.Exception __e)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", methodName, __e);
                throw;
            }
        }

        public void SetupTreeItems (global::Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<global::Eldeza.ProjectExplorer.ViewModels.TreeItems.CategorizedTreeItem> treeItems)
        {
            var methodName = "Eldeza.ProjectExplorer.ViewModels.TreeItems.ConcurrentTreeItemExpander.SetupTreeItems";
            var argumentsOfInterceptorScope__ = new global::System.Text.StringBuilder();
            // The list's contents are not written to the log; only fixed text naming its type
            // appears, whatever the list holds.
            argumentsOfInterceptorScope__.Append(
                "Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<Eldeza.ProjectExplorer.ViewModels.TreeItems.CategorizedTreeItem> treeItems = RefLike type without ToString() method ");
            this._logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsOfInterceptorScope__.ToString());
            var __watcher = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The list is passed on as received; this wrapper does not read or copy it.
                this.__item0.SetupTreeItems(
                    treeItems: treeItems);
                __watcher.Stop();
                this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, __watcher.ElapsedMilliseconds);
            }
            catch (global::System.Exception __e)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", methodName, __e);
                throw;
            }
        }

        public void Dispose ()
        {
            var methodName = "Eldeza.ProjectExplorer.ViewModels.TreeItems.ConcurrentTreeItemExpander.Dispose";
            var argumentsOfInterceptorScope__ = new global::System.Text.StringBuilder();
            // Dispose takes no arguments, so the builder stays empty and the Arguments field is
            // logged as empty text.
            this._logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsOfInterceptorScope__.ToString());
            var __watcher = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Disposal goes through the IDisposable view of the same object that receives the
                // setup calls.
                this.__item1.Dispose();
                __watcher.Stop();
                this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, __watcher.ElapsedMilliseconds);
            }
            catch (global::System.Exception __e)
            {
                // Exceptions from Dispose are logged and rethrown, not swallowed, so the caller
                // still sees the failure.
                this._logger.Warning("{MethodName} throws {@Exception}", methodName, __e);
                throw;
            }
        }
    }
}
