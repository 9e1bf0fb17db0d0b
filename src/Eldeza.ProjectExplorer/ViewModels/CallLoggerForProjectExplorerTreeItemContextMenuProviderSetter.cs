/*
 * Wraps any IDisposable so that each Dispose call is logged at Debug before and after, with the
 * elapsed milliseconds. A failing Dispose is logged as a Warning and rethrown unchanged.
 */
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System.Text;

#pragma warning disable S103 // Lines should not be too long

namespace Eldeza.ProjectExplorer.ViewModels
{
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    internal sealed class CallLoggerForProjectExplorerTreeItemContextMenuProviderSetter : global::System.IDisposable
    {

        private readonly global::System.IDisposable __item0;
        
        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        /// <summary>
        /// Null for the disposable or the logger is refused by the guard calls.
        /// </summary>
        internal CallLoggerForProjectExplorerTreeItemContextMenuProviderSetter(System.IDisposable __value, Prisarix.Common.Logging.ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            this.__item0 = __value;
        }

        public void Dispose()
        {
            System.String methodName = "Eldeza.ProjectExplorer.ViewModels.ProjectExplorerTreeItemContextMenuProviderSetter.Dispose";
            System.Text.StringBuilder arguments = new System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Every call is forwarded, repeated calls included; whether a second Dispose does
                // anything is left to the wrapped object.
                this.__item0.Dispose();
                watch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, watch.ElapsedMilliseconds);
            }
            catch (System.Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }

        }

    }

}
