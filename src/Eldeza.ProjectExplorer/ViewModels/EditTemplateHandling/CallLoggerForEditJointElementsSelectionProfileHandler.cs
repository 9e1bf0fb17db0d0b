/*
 * Wraps an object that implements both the joint elements selection profile handler and the edit
 * template handler interfaces, and logs every call routed through it. CanExecute logs its
 * arguments and forwards the call. It then logs the boolean result with the synchronous elapsed
 * time, or logs a Warning and rethrows. ExecuteAsync logs the call, forwards it, and attaches a
 * continuation that logs the task's final state and the total duration. The original task is
 * returned to the caller. Both methods forward through the edit template interface.
 */
#pragma warning disable

namespace Eldeza.ProjectExplorer.ViewModels.EditTemplateHandling
{
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    internal sealed class CallLoggerForEditJointElementsSelectionProfileHandler: global::Eldeza.ProjectExplorer.ViewModels.EditTemplateHandling.IEditJointElementsSelectionProfileHandler, global::Eldeza.ProjectExplorer.ViewModels.TreeItems.ProductTemplateHandling.IEditTemplateHandler
    {
        /// <summary>
        /// Both fields are the same constructor argument, cast to a different interface.
        /// </summary>
        private readonly global::Eldeza.ProjectExplorer.ViewModels.EditTemplateHandling.IEditJointElementsSelectionProfileHandler __item0;
        
        private readonly global::Eldeza.ProjectExplorer.ViewModels.TreeItems.ProductTemplateHandling.IEditTemplateHandler __item1;

        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        /// <summary>
        /// The target and logger are null-checked first. The target is then cast to each interface,
        /// and a target missing either one throws InvalidCastException during construction.
        /// </summary>
        internal CallLoggerForEditJointElementsSelectionProfileHandler(object __value, global::Prisarix.Common.Logging.ILogger logger)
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
            __item0 = (global::Eldeza.ProjectExplorer.ViewModels.EditTemplateHandling.IEditJointElementsSelectionProfileHandler)__value;
            __item1 = (global::Eldeza.ProjectExplorer.ViewModels.TreeItems.ProductTemplateHandling.IEditTemplateHandler)__value;
        }
        public bool CanExecute(global::Eldeza.ProjectExplorer.ViewModels.TreeItems.ProductItem item)
        {
            // The logged method name is the wrapped handler's, not this proxy's class name.
            const string __methodName = "Eldeza.ProjectExplorer.ViewModels.EditTemplateHandling.EditJointElementsSelectionProfileHandler.CanExecute";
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
            const string __methodName = "Eldeza.ProjectExplorer.ViewModels.EditTemplateHandling.EditJointElementsSelectionProfileHandler.ExecuteAsync";
            global::System.Text.StringBuilder __arguments = new global::System.Text.StringBuilder();
            __arguments.Append($"global::Eldeza.ModelsRepository.DataProvider.ProductId templateId = {templateId} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            // The continuation captures and stops this stopwatch, so the elapsed time spans the
            // whole task. For example, a 3 ms synchronous return followed by 200 ms of pending
            // work logs about 203 ms.
            global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                global::System.Threading.Tasks.Task result = __item1.ExecuteAsync(templateId);
                // A null result has no completion to observe. It is logged at Error and returned
                // as is, so the caller receives null.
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
                // This block logs synchronous throws at Error. Faults that happen inside the task
                // are logged at Warning by the continuation.
                _logger.Error("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
            
            void SubscribeOnEndOfTask(global::System.Threading.Tasks.Task task, string methodName, global::System.Diagnostics.Stopwatch stopwatch)
            {
                // The continuation's task is not kept, and the caller gets the original task, so
                // the result and exception the caller sees are unchanged. ExecuteSynchronously
                // requests running the logging inline on completion.
                task.ContinueWith(completedTask =>
                {
                    stopwatch.Stop();
                    // Canceled tasks log at Debug and faulted tasks log their AggregateException
                    // at Warning. Both return early, so the success line is written only for tasks
                    // that ran to completion.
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
