/*
 * Logs and times each call to Provide on a wrapped IFallbackNewProjectDirectoryProvider. It writes
 * a Debug entry before the call and a Debug entry with the returned string and elapsed
 * milliseconds after it; if the wrapped provider throws, it writes a Warning and rethrows the same
 * exception.
 */
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System.Text;

#pragma warning disable S103 // Lines should not be too long

namespace Eldeza.ProjectExplorer.ViewModels
{
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    internal sealed class CallLoggerForFallbackNewProjectDirectoryProvider : global::Eldeza.ProjectExplorer.ViewModels.IFallbackNewProjectDirectoryProvider
    {

        private readonly global::Eldeza.ProjectExplorer.ViewModels.IFallbackNewProjectDirectoryProvider __item0;
        
        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        /// <summary>
        /// Takes the interface type directly, so no cast is needed; a null provider or logger is
        /// refused by the guard calls.
        /// </summary>
        internal CallLoggerForFallbackNewProjectDirectoryProvider(global::Eldeza.ProjectExplorer.ViewModels.IFallbackNewProjectDirectoryProvider __value, Prisarix.Common.Logging.ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            this.__item0 = __value;
        }

        public System.String Provide()
        {
            System.String methodName = "Eldeza.ProjectExplorer.ViewModels.FallbackNewProjectDirectoryProvider.Provide";
            System.Text.StringBuilder arguments = new System.Text.StringBuilder();
            // No parameters, so the call entry carries empty argument text.
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                System.String methodReturnValue = this.__item0.Provide();
                watch.Stop();
                // The string is logged and returned to the caller unchanged, null included.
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
