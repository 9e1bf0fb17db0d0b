/*
 * Wraps an IConcurrentVCSDataController so each SynchronizeData call is logged at Debug on entry
 * and again with its elapsed milliseconds on return. Any exception is logged at Warning and
 * rethrown unchanged.
 */
using Eldeza.ModelsRepository.DataCache;
using System;
using Prisarix.Common.Logging;
using System.Diagnostics;
using System.Text;
namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [Eldeza.Interceptors.InterceptorProxyClassAttribute]
    internal sealed class CallLoggerForConcurrentVCSDataController : IConcurrentVCSDataController
    {
        private readonly IConcurrentVCSDataController __item0;
        private readonly ILogger _logger;
        /// <summary>
        /// The constructor takes the interface type directly, so, unlike an object parameter, no
        /// cast can fail here.
        /// </summary>
        internal CallLoggerForConcurrentVCSDataController(IConcurrentVCSDataController __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }
        public void SynchronizeData()
        {
            string __methodNameOnceForLogging = @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentVCSDataController.SynchronizeData";
            System.Text.StringBuilder __args = new System.Text.StringBuilder();
            // SynchronizeData takes no parameters, so the Arguments text in the entry log is
            // always empty.
            LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", __methodNameOnceForLogging, __args.ToString());
            global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                this.__item0.SynchronizeData();
                __stopwatch.Stop();
                LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", __methodNameOnceForLogging, __stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception __ex)
            {
                LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", __methodNameOnceForLogging, __ex);
                throw;
            }
        }
    }
}
