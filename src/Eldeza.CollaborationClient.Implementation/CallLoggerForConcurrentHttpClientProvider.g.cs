#nullable enable

using System;
using System.Diagnostics;
using System.Net.Http;
using System.Text;
using Prisarix.Common.Logging;

namespace Eldeza.CollaborationClient.Implementation
{
    /// <summary>
    /// Implementation of IConcurrentHttpClientProvider, that logs all method calls.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough]
    [Eldeza.Interceptors.InterceptorProxyClassAttribute]
    internal sealed class CallLoggerForConcurrentHttpClientProvider : Eldeza.CollaborationClient.Implementation.IConcurrentHttpClientProvider, global::System.IDisposable
    {
        private readonly global::Eldeza.CollaborationClient.Implementation.IConcurrentHttpClientProvider __item0;
        private readonly global::System.IDisposable __item1;
        private readonly ILogger _logger;

        internal CallLoggerForConcurrentHttpClientProvider(global::System.Object __value, ILogger logger)
        {
            global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            
            __item0= (global::Eldeza.CollaborationClient.Implementation.IConcurrentHttpClientProvider)__value;
            __item1= (global::System.IDisposable)__value;
        }

        /// <inheritdoc/>
        public global::System.Net.Http.HttpClient Provide()
        {
            const string methodName = "Eldeza.CollaborationClient.Implementation.ConcurrentHttpClientProvider.Provide";
            var arguments = new StringBuilder();

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                var result = __item0.Provide();
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);

                return result;
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }

        /// <inheritdoc/>
        public void Dispose()
        {
            const string methodName = "Eldeza.CollaborationClient.Implementation.ConcurrentHttpClientProvider.Dispose";
            var arguments = new StringBuilder();

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                __item1.Dispose();
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
    }
}
