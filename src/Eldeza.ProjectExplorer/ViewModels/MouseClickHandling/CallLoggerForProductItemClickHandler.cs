/*
 * Wraps an IProductItemClickHandler and logs each ExecuteAsync call without awaiting it. The entry
 * is logged, the wrapped handler's task is returned to the caller as it is, and a continuation
 * attached to that task logs the outcome once it ends. Canceled and successful runs are logged at
 * Debug with elapsed time, and faulted runs at Warning with the task's exception. An exception
 * thrown synchronously by the inner call, before any task exists, is logged at Error and rethrown.
 */
namespace Eldeza.ProjectExplorer.ViewModels.MouseClickHandling
{
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    internal sealed class CallLoggerForProductItemClickHandler : global::Eldeza.ProjectExplorer.ViewModels.MouseClickHandling.IProductItemClickHandler
    {
        private readonly global::Eldeza.ProjectExplorer.ViewModels.MouseClickHandling.IProductItemClickHandler __item0;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        internal CallLoggerForProductItemClickHandler (
            global::Eldeza.ProjectExplorer.ViewModels.MouseClickHandling.IProductItemClickHandler __value,
            global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            this._logger = logger;
            this.__item0 = __value;
        }

        public global::System.Threading.Tasks.Task ExecuteAsync (
            global::Eldeza.ProjectExplorer.ViewModels.TreeItems.ProductItem productItem)
        {
            // The task returned by ContinueWith is discarded, so logging cannot change the
            // caller's task, and the continuation runs whether or not the caller awaits.
            void SubscribeOnEndOfTask(global::System.Threading.Tasks.Task task, string methodName, global::System.Diagnostics.Stopwatch stopwatch)
            {
                task.ContinueWith(
                    completedTask =>
                    {
                        // Stopping here, not after the inner call returns, makes the time cover
                        // the whole asynchronous run rather than only the part before the first
                        // await.
                        stopwatch.Stop();

                        // A finished task is exactly one of canceled, faulted or completed, so
                        // this order only chooses which message is written.
                        if (completedTask.IsCanceled)
                        {
                            this._logger.Debug("{MethodName} was canceled after {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                            return;
                        }

                        if (completedTask.IsFaulted)
                        {
                            // completedTask.Exception is an AggregateException wrapping the inner
                            // failures; reading it also marks the fault as observed.
                            this._logger.Warning("{MethodName} throws {@Exception}", methodName, completedTask.Exception);
                            return;
                        }

                        this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                    }, global::System.Threading.Tasks.TaskContinuationOptions.ExecuteSynchronously);
            }

            var methodName = "Eldeza.ProjectExplorer.ViewModels.MouseClickHandling.ProductItemClickHandler.ExecuteAsync";
            var argumentsOfInterceptorScope__ = new global::System.Text.StringBuilder();
            argumentsOfInterceptorScope__.Append(
                $"Eldeza.ProjectExplorer.ViewModels.TreeItems.ProductItem productItem = {productItem} ");
            this._logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsOfInterceptorScope__.ToString());
            var __watcher = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result = this.__item0.ExecuteAsync(
                    productItem: productItem);
                // A method compiled as async never returns a null task, so null means the inner
                // method is not async; the null is still returned to the caller.
                if (__result != null)
                {
                    SubscribeOnEndOfTask(__result, methodName, __watcher);
                }
                else
                {
                    this._logger.Error("{MethodName} isn't actually async, did you set AsyncStateMachineAttribute manually?", methodName);
                }

                // The same task is returned rather than a wrapper, so awaiting it gives the inner
                // result and exceptions directly.
                return __result;
            }
            catch (global::System.Exception __e)
            {
                this._logger.Error("{MethodName} throws {@Exception}", methodName, __e);
                throw;
            }
        }
    }
}
