/*
 * Wraps an IConcurrentViewItemClickHandler and logs each Execute call around the forwarded call.
 * The argument is logged at Debug before forwarding, the elapsed milliseconds are logged after a
 * normal return, and any exception is logged at Warning and then rethrown unchanged. The wrapper
 * adds no behavior of its own, so the caller gets exactly the wrapped handler's outcome.
 */
namespace Eldeza.ProjectExplorer.ViewModels.MouseClickHandling
{
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    public sealed class CallLoggerForConcurrentViewItemClickHandler : global::Eldeza.ProjectExplorer.ViewModels.MouseClickHandling.IConcurrentViewItemClickHandler
    {
        private readonly global::Eldeza.ProjectExplorer.ViewModels.MouseClickHandling.IConcurrentViewItemClickHandler __item0;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        internal CallLoggerForConcurrentViewItemClickHandler (
            global::Eldeza.ProjectExplorer.ViewModels.MouseClickHandling.IConcurrentViewItemClickHandler __value,
            global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            this._logger = logger;
            this.__item0 = __value;
        }

        public void Execute (
            global::Eldeza.ProjectExplorer.ViewModels.TreeItems.ViewItem viewItem)
        {
            // The logged name is the wrapped handler's method, not this wrapper's, so log entries
            // read as calls to the wrapped method.
            var methodName = "Eldeza.ProjectExplorer.ViewModels.MouseClickHandling.ConcurrentViewItemClickHandler.Execute";
            var argumentsOfInterceptorScope__ = new global::System.Text.StringBuilder();
            // viewItem is formatted through its ToString; a null viewItem interpolates as empty
            // text, so this entry is still written before the wrapped handler's own null check
            // throws.
            argumentsOfInterceptorScope__.Append(
                $"Eldeza.ProjectExplorer.ViewModels.TreeItems.ViewItem viewItem = {viewItem} ");
            this._logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsOfInterceptorScope__.ToString());
            // Timing starts after the entry log is written, so the cost of logging is not counted
            // in the reported time.
            var __watcher = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                this.__item0.Execute(
                    viewItem: viewItem);
                __watcher.Stop();
                this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, __watcher.ElapsedMilliseconds);
            }
            catch (global::System.Exception __e)
            {
                // The bare throw keeps the original stack trace; no elapsed time is logged on this
                // path.
                this._logger.Warning("{MethodName} throws {@Exception}", methodName, __e);
                throw;
            }
        }
    }
}
