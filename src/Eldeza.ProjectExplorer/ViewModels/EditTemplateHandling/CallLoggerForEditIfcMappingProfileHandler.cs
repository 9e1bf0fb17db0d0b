/*
 * Wraps an object that implements both the Ifc mapping profile handler and the edit template
 * handler interfaces, and logs every call made through it. CanExecute logs its arguments, forwards
 * the call, and logs the result and elapsed time at Debug; on an exception it logs a Warning and
 * rethrows. ExecuteAsync logs the call, forwards it, and attaches a continuation that logs the
 * outcome and the total time once the returned task ends. The caller still receives the original
 * task. Both forwarded methods go through the edit template interface.
 */
#pragma warning disable

namespace Eldeza.ProjectExplorer.ViewModels.EditTemplateHandling
{
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    internal sealed class CallLoggerForEditIfcMappingProfileHandler: global::Eldeza.ProjectExplorer.ViewModels.EditTemplateHandling.IEditIfcMappingProfileHandler, global::Eldeza.ProjectExplorer.ViewModels.TreeItems.ProductTemplateHandling.IEditTemplateHandler
    {
        /// <summary>
        /// Both fields refer to the one object given to the constructor and differ only in the
        /// interface it is cast to.
        /// </summary>
        private readonly global::Eldeza.ProjectExplorer.ViewModels.EditTemplateHandling.IEditIfcMappingProfileHandler __item0;

        private readonly global::Eldeza.ProjectExplorer.ViewModels.TreeItems.ProductTemplateHandling.IEditTemplateHandler __item1;

        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        /// <summary>
        /// Null checks on the target and the logger come first. Then the target is cast to both
        /// interfaces, so an object lacking either interface fails with InvalidCastException.
        /// </summary>
        internal CallLoggerForEditIfcMappingProfileHandler(object __value, global::Prisarix.Common.Logging.ILogger logger)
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
            __item0 = (global::Eldeza.ProjectExplorer.ViewModels.EditTemplateHandling.IEditIfcMappingProfileHandler)__value;
            __item1 = (global::Eldeza.ProjectExplorer.ViewModels.TreeItems.ProductTemplateHandling.IEditTemplateHandler)__value;
        }
        public bool CanExecute(global::Eldeza.ProjectExplorer.ViewModels.TreeItems.ProductItem item)
        {
            // Entries are labelled with the wrapped handler's type name, not with this proxy's.
            const string __methodName = "Eldeza.ProjectExplorer.ViewModels.EditTemplateHandling.EditIfcMappingProfileHandler.CanExecute";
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
            const string __methodName = "Eldeza.ProjectExplorer.ViewModels.EditTemplateHandling.EditIfcMappingProfileHandler.ExecuteAsync";
            global::System.Text.StringBuilder __arguments = new global::System.Text.StringBuilder();
            __arguments.Append($"global::Eldeza.ModelsRepository.DataProvider.ProductId templateId = {templateId} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            // The continuation captures this stopwatch and stops it only when the task ends. For
            // example, a task that returns after 2 ms and finishes 500 ms later is logged at about
            // 502 ms.
            global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                global::System.Threading.Tasks.Task result = __item1.ExecuteAsync(templateId);
                // A null Task cannot be watched, so it is logged as an Error and handed back to
                // the caller unchanged.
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
                // Exceptions thrown before a task is returned are logged here at Error level.
                // Faults of the returned task are logged at Warning by the continuation.
                _logger.Error("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
            
            void SubscribeOnEndOfTask(global::System.Threading.Tasks.Task task, string methodName, global::System.Diagnostics.Stopwatch stopwatch)
            {
                // The continuation's own task is discarded and the original task is returned, so
                // logging does not change the result or exception the caller observes.
                // ExecuteSynchronously asks for the continuation to run inline when the task
                // completes.
                task.ContinueWith(completedTask =>
                {
                    stopwatch.Stop();
                    // A canceled task logs at Debug, and a faulted one logs its AggregateException
                    // at Warning. Each case returns early, so the success line appears only for a
                    // task that ran to completion.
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
