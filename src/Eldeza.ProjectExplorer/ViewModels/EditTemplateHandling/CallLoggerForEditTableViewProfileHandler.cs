/*
 * Wraps an object that implements both the table view profile handler and the edit template
 * handler interfaces, and logs each call made through it. CanExecute logs its arguments, forwards
 * the call, and logs the result and elapsed time at Debug. If the forwarded call throws, it logs a
 * Warning and rethrows. ExecuteAsync logs the call, forwards it, and hooks a continuation onto the
 * returned task to log how and when it ended. The caller gets the original task back. Both methods
 * forward through the edit template interface.
 */
#pragma warning disable

namespace Eldeza.ProjectExplorer.ViewModels.EditTemplateHandling
{
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    internal sealed class CallLoggerForEditTableViewProfileHandler: global::Eldeza.ProjectExplorer.ViewModels.EditTemplateHandling.IEditTableViewProfileHandler, global::Eldeza.ProjectExplorer.ViewModels.TreeItems.ProductTemplateHandling.IEditTemplateHandler
    {
        /// <summary>
        /// The two fields hold the same object, cast once per interface in the constructor.
        /// </summary>
        private readonly global::Eldeza.ProjectExplorer.ViewModels.EditTemplateHandling.IEditTableViewProfileHandler __item0;
        
        private readonly global::Eldeza.ProjectExplorer.ViewModels.TreeItems.ProductTemplateHandling.IEditTemplateHandler __item1;

        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        /// <summary>
        /// A null target or null logger throws first. The two casts then require the target to
        /// implement both interfaces, and otherwise throw InvalidCastException.
        /// </summary>
        internal CallLoggerForEditTableViewProfileHandler(object __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            if (__value is null)
            {
                throw new global::System.ArgumentNullException(nameof(__value));
            }
            
            global::Prisarix.Common.Logging.ILogger __logger = logger;
            if (__logger is null)
            {
                throw new global::System.ArgumentNullException(nameof(logger));
            }
            
            _logger = __logger;
            __item0 = (global::Eldeza.ProjectExplorer.ViewModels.EditTemplateHandling.IEditTableViewProfileHandler)__value;
            __item1 = (global::Eldeza.ProjectExplorer.ViewModels.TreeItems.ProductTemplateHandling.IEditTemplateHandler)__value;
        }

        public bool CanExecute(global::Eldeza.ProjectExplorer.ViewModels.TreeItems.ProductItem item)
        {
            // Log entries name the wrapped handler type rather than this proxy.
            const string __methodName = "Eldeza.ProjectExplorer.ViewModels.EditTemplateHandling.EditTableViewProfileHandler.CanExecute";
            global::System.Text.StringBuilder __arguments = new global::System.Text.StringBuilder();
            __arguments.Append($"global::Eldeza.ProjectExplorer.ViewModels.TreeItems.ProductItem item = {item} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                bool result = __item1.CanExecute(item);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, result, __stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (global::System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
        public global::System.Threading.Tasks.Task ExecuteAsync(global::Eldeza.ModelsRepository.DataProvider.ProductId templateId)
        {
            const string __methodName = "Eldeza.ProjectExplorer.ViewModels.EditTemplateHandling.EditTableViewProfileHandler.ExecuteAsync";
            global::System.Text.StringBuilder __arguments = new global::System.Text.StringBuilder();
            __arguments.Append($"global::Eldeza.ModelsRepository.DataProvider.ProductId templateId = {templateId} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            // The continuation stops this stopwatch only when the task finishes. For example, a
            // task returned after 1 ms that completes 300 ms later is logged at about 301 ms.
            global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                global::System.Threading.Tasks.Task result = __item1.ExecuteAsync(templateId);
                // If the wrapped method returns null, no continuation can be attached. The null is
                // logged at Error and passed back to the caller.
                if (result is not null)
                {
                    SubscribeOnEndOfTask(result, __methodName, __stopwatch);
                }
                else
                {
                    _logger.Error("{MethodName} isn't actually async, did you set AsyncStateMachineAttribute manually?", __methodName);
                }
                return result;
            }
            catch (global::System.Exception __exception)
            {
                // Only exceptions thrown before a Task exists arrive here, and they are logged at
                // Error. Faults raised inside the task are logged at Warning by the continuation.
                _logger.Error("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
            
            void SubscribeOnEndOfTask(global::System.Threading.Tasks.Task task, string methodName, global::System.Diagnostics.Stopwatch stopwatch)
            {
                // The continuation's own task is dropped and the original task is returned, so
                // logging leaves the caller's result and exception unchanged. ExecuteSynchronously
                // asks for the continuation to run inline when the task completes.
                task.ContinueWith(completedTask =>
                {
                    stopwatch.Stop();
                    // A canceled task is logged at Debug, and a faulted one logs its
                    // AggregateException at Warning. Each returns early, so the success line is
                    // written only when the task ran to completion.
                    if (completedTask.IsCanceled)
                    {
                        _logger.Debug("{MethodName} was canceled after {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                        return;
                    }
                    if (completedTask.IsFaulted)
                    {
                        _logger.Warning("{MethodName} throws {@Exception}", methodName, completedTask.Exception);
                        return;
                    }
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                }, global::System.Threading.Tasks.TaskContinuationOptions.ExecuteSynchronously);
            }
        }
    }

}
