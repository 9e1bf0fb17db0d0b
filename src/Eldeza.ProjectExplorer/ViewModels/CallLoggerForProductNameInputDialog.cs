/*
 * Logs and times each call to TryGetProductName on a wrapped IProductNameInputDialog. It writes
 * the window title before the call and the boolean result with elapsed milliseconds after it. A
 * failure is logged as a Warning and rethrown unchanged.
 */
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System.Text;

#pragma warning disable S103 // Lines should not be too long

namespace Eldeza.ProjectExplorer.ViewModels
{
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    internal sealed class CallLoggerForProductNameInputDialog : global::Eldeza.ProjectExplorer.ViewModels.IProductNameInputDialog
    {

        private readonly global::Eldeza.ProjectExplorer.ViewModels.IProductNameInputDialog __item0;
        
        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        internal CallLoggerForProductNameInputDialog(global::Eldeza.ProjectExplorer.ViewModels.IProductNameInputDialog __value, Prisarix.Common.Logging.ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            this.__item0 = __value;
        }

        public System.Boolean TryGetProductName(System.String windowTitle, out System.String productName)
        {
            System.String methodName = "Eldeza.ProjectExplorer.ViewModels.ProductNameInputDialog.TryGetProductName";
            System.Text.StringBuilder arguments = new System.Text.StringBuilder();
            // A null title interpolates as empty text.
            arguments.Append($"string windowTitle = {windowTitle} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The out parameter goes straight through to the wrapped dialog, so productName
                // holds whatever it assigned; only the boolean result is logged, never the name.
                // The elapsed time includes however long the dialog call takes to return.
                System.Boolean methodReturnValue = this.__item0.TryGetProductName(windowTitle, out productName);
                watch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, methodReturnValue, watch.ElapsedMilliseconds);
                return methodReturnValue;
            }
            catch (System.Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }

        }

    }

}
