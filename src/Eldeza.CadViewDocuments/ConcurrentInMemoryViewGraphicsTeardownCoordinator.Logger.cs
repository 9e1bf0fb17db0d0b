/*
 * Logs and times Dispose of a wrapped disposable. It writes a Debug entry before forwarding and a
 * Debug entry with the elapsed milliseconds after. On an exception it writes a Warning with the
 * exception and rethrows it. Log entries use the teardown coordinator's name instead of this
 * class's.
 */
using System;
using System.Text;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace  Eldeza.CadViewDocuments
{
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::Eldeza.Interceptors.InterceptorProxyClass]
    internal  sealed class  CallLoggerForConcurrentInMemoryViewGraphicsTeardownCoordinator:global::System.IDisposable
    {
        private readonly Prisarix.Common.Logging.ILogger _logger;
        /// <summary>
        /// Null checks run before any field is set, so construction fails instead of leaving a
        /// wrapper that would throw on Dispose.
        /// </summary>
        internal CallLoggerForConcurrentInMemoryViewGraphicsTeardownCoordinator(System.IDisposable __value, Prisarix.Common.Logging.ILogger logger)
        {
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }

        private readonly System.IDisposable __item0;

        public void Dispose()
        {
            const string __MethodName = "Eldeza.CadViewDocuments.ConcurrentInMemoryViewGraphicsTeardownCoordinator.Dispose";
            StringBuilder __arguments = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", __MethodName, __arguments.ToString());
            var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Whatever the wrapped Dispose does on repeated calls passes through unchanged;
                // this class keeps no disposed flag of its own and logs every call.
                __item0.Dispose();
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __MethodName, __stopwatch.ElapsedMilliseconds);
            }
            catch(global::System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __MethodName, __exception);
                throw;
            }
        }
    }
}
