/*
 * Wraps an IConcurrentRouteTraceInfoCreator so that each CreateAsync call is logged at debug level
 * with its arguments and then forwarded unchanged to the wrapped instance. If that forwarding call
 * throws, the exception is logged as an error and rethrown. The returned task is handed back
 * without being awaited, so only exceptions raised while the call is being made are logged here.
 */
using Eldeza.Interceptors;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.CadPlatform.Tasks;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TraceRouting.DataCache;

namespace Eldeza.CadTraceRouting.Common
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentRouteTraceInfoCreator : IConcurrentRouteTraceInfoCreator
    {
        private readonly IConcurrentRouteTraceInfoCreator __item0;
        
        private readonly ILogger _logger;

        /// <summary>
        /// Both arguments are required, and the guards throw before any field is assigned, so a
        /// constructed wrapper always has a target and a logger.
        /// </summary>
        internal CallLoggerForConcurrentRouteTraceInfoCreator(IConcurrentRouteTraceInfoCreator __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, "__value");
            Guard.ThrowIf.Argument.IsNull(logger, "logger");
            _logger = logger;
            __item0 = __value;
        }
        
        #region IConcurrentRouteTraceInfoCreator

        public CadTask<RouteTraceInfo> CreateAsync(ProductId targetProductId, ViewId viewIdToTraceInsert)
        {
            var methodName = "Eldeza.CadTraceRouting.Common.ConcurrentRouteTraceInfoCreator.CreateAsync";
            var arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.ProductId targetProductId = {targetProductId} ");
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.ViewId viewIdToTraceInsert = {viewIdToTraceInsert} ");
            // Each argument is rendered through string interpolation with a trailing space, and
            // the whole text is passed as one structured Arguments value next to the method name.
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopWatch = Stopwatch.StartNew();
            try
            {
                var result = __item0.CreateAsync(targetProductId, viewIdToTraceInsert);
                return result;
            }
            catch (Exception ex)
            {
                _logger.Error("{MethodName} throws {@Exception}", methodName, ex);
                // A bare throw rethrows the same exception with its original stack trace, so
                // callers see exactly what the wrapped creator threw.
                throw;
            }
        }
        
        #endregion
    }
}
