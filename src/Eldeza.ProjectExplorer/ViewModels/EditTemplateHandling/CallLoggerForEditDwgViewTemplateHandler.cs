/*
 * Wraps a single object that implements both the Dwg view template handler and the edit template
 * handler interfaces, and logs each call that passes through. Every method logs its name and
 * arguments at Debug and starts a stopwatch before forwarding to the wrapped object. Afterwards it
 * logs the return value and the elapsed milliseconds; if the forwarded call throws, it logs a
 * Warning and rethrows. The three-argument ExecuteAsync goes to the Dwg view interface, while
 * CanExecute and the one-argument ExecuteAsync go to the edit template interface. Timing covers
 * only the synchronous call, never the completion of a returned task.
 */
#pragma warning disable

namespace Eldeza.ProjectExplorer.ViewModels.EditTemplateHandling
{
    /// <summary>
    /// DebuggerStepThrough makes the debugger step through these forwarding methods instead of into
    /// them.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    internal sealed class CallLoggerForEditDwgViewTemplateHandler: global::Eldeza.ProjectExplorer.ViewModels.EditTemplateHandling.IEditDwgViewTemplateHandler, global::Eldeza.ProjectExplorer.ViewModels.TreeItems.ProductTemplateHandling.IEditTemplateHandler
    {
        /// <summary>
        /// Both fields hold the same wrapped object, viewed through a different interface. The
        /// constructor's casts fill them.
        /// </summary>
        private readonly global::Eldeza.ProjectExplorer.ViewModels.EditTemplateHandling.IEditDwgViewTemplateHandler __item0;
        
        private readonly global::Eldeza.ProjectExplorer.ViewModels.TreeItems.ProductTemplateHandling.IEditTemplateHandler __item1;

        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        /// <summary>
        /// The target arrives as object and is cast to both interfaces, so a target missing either
        /// interface makes construction fail with InvalidCastException. A null target or null
        /// logger throws ArgumentNullException before that.
        /// </summary>
        internal CallLoggerForEditDwgViewTemplateHandler(object __value, global::Prisarix.Common.Logging.ILogger logger)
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
            __item0 = (global::Eldeza.ProjectExplorer.ViewModels.EditTemplateHandling.IEditDwgViewTemplateHandler)__value;
            __item1 = (global::Eldeza.ProjectExplorer.ViewModels.TreeItems.ProductTemplateHandling.IEditTemplateHandler)__value;
        }

        public global::System.Threading.Tasks.Task ExecuteAsync(global::Eldeza.ModelsRepository.DataProvider.ProductId templateId, global::Eldeza.Editor.Basic.Events.DwgViewTemplateWithFamilyFacadeDatas viewTemplateWithFamilyFacadesData, global::Eldeza.ModelsRepository.DataProvider.ProductInstanceId selectedLayoutId)
        {
            // Log entries carry the wrapped handler's name rather than this proxy's. Both
            // ExecuteAsync overloads share the same name, so only the logged argument list tells
            // them apart.
            const string __methodName = "Eldeza.ProjectExplorer.ViewModels.EditTemplateHandling.EditDwgViewTemplateHandler.ExecuteAsync";
            // Each argument is written as its declared type, its name and its interpolated value,
            // followed by a space. A null value interpolates as an empty string.
            global::System.Text.StringBuilder __arguments = new global::System.Text.StringBuilder();
            __arguments.Append($"global::Eldeza.ModelsRepository.DataProvider.ProductId templateId = {templateId} ");
            __arguments.Append($"global::Eldeza.Editor.Basic.Events.DwgViewTemplateWithFamilyFacadeDatas viewTemplateWithFamilyFacadesData = {viewTemplateWithFamilyFacadesData} ");
            __arguments.Append($"global::Eldeza.ModelsRepository.DataProvider.ProductInstanceId selectedLayoutId = {selectedLayoutId} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            // The stopwatch stops as soon as the Task is returned. For example, if the wrapped
            // method hands back a pending task after 2 ms and that task finishes 500 ms later,
            // this entry reports about 2 ms.
            global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                global::System.Threading.Tasks.Task result = __item0.ExecuteAsync(templateId, viewTemplateWithFamilyFacadesData, selectedLayoutId);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, result, __stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (global::System.Exception __exception)
            {
                // Only exceptions thrown before a Task comes back reach this block, so a fault
                // inside the returned task is not logged here. The bare throw keeps the original
                // stack trace.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
        public bool CanExecute(global::Eldeza.ProjectExplorer.ViewModels.TreeItems.ProductItem item)
        {
            const string __methodName = "Eldeza.ProjectExplorer.ViewModels.EditTemplateHandling.EditDwgViewTemplateHandler.CanExecute";
            global::System.Text.StringBuilder __arguments = new global::System.Text.StringBuilder();
            __arguments.Append($"global::Eldeza.ProjectExplorer.ViewModels.TreeItems.ProductItem item = {item} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // This call goes through the edit template interface view of the target, not the
                // Dwg view one.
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
        /// <summary>
        /// Same pattern as the three-argument overload, but forwarded through the edit template
        /// interface. The elapsed time again leaves out the task's completion.
        /// </summary>
        public global::System.Threading.Tasks.Task ExecuteAsync(global::Eldeza.ModelsRepository.DataProvider.ProductId templateId)
        {
            const string __methodName = "Eldeza.ProjectExplorer.ViewModels.EditTemplateHandling.EditDwgViewTemplateHandler.ExecuteAsync";
            global::System.Text.StringBuilder __arguments = new global::System.Text.StringBuilder();
            __arguments.Append($"global::Eldeza.ModelsRepository.DataProvider.ProductId templateId = {templateId} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                global::System.Threading.Tasks.Task result = __item1.ExecuteAsync(templateId);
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
    }

}
