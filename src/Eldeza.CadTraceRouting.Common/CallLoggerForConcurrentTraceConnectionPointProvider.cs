/*
 * Decorates an IConcurrentTraceConnectionPointProvider with call logging. Each
 * TryGetTraceConnectionPointAsync call writes the method name and all three arguments to the debug
 * log, then delegates to the wrapped provider and returns its task as is. An exception thrown
 * synchronously by the delegate call is logged as an error and rethrown. A task that fails later
 * is not observed here, because the task is never awaited.
 */
using Eldeza.CadPlatform.Tasks;
using Eldeza.Interceptors;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using Prisarix.Common.ValueObjects.Common;
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadTraceRouting.Common
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentTraceConnectionPointProvider : IConcurrentTraceConnectionPointProvider
    {
        private readonly IConcurrentTraceConnectionPointProvider __item0;
        
        private readonly ILogger _logger;

        /// <summary>
        /// Null for either argument throws through the guards, so __item0 and _logger are never
        /// null after construction.
        /// </summary>
        internal CallLoggerForConcurrentTraceConnectionPointProvider(IConcurrentTraceConnectionPointProvider __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, "__value");
            Guard.ThrowIf.Argument.IsNull(logger, "logger");
            _logger = logger;
            __item0 = __value;
        }
        
        #region IConcurrentTraceConnectionPointProvider

        public CadTask<TraceConnectionPointParameters> TryGetTraceConnectionPointAsync(ProductInstanceId traceId, Position3D targetPosition, Position3D? alternativeTargetPosition)
        {
            var methodName = "Eldeza.CadTraceRouting.Common.ConcurrentTraceConnectionPointProvider.TryGetTraceConnectionPointAsync";
            var arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.ProductInstanceId traceId = {traceId} ");
            arguments.Append($"Prisarix.Common.ValueObjects.Common.Position3D targetPosition = {targetPosition} ");
            // When alternativeTargetPosition is null, interpolation yields empty text, so the log
            // line shows the parameter name followed by nothing.
            arguments.Append($"Prisarix.Common.ValueObjects.Common.Position3D? alternativeTargetPosition = {alternativeTargetPosition} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopWatch = Stopwatch.StartNew();
            try
            {
                // The call is forwarded synchronously and its task is returned directly, so any
                // logging of completion or failure of the task is left to the caller.
                var result = __item0.TryGetTraceConnectionPointAsync(traceId, targetPosition, alternativeTargetPosition);
                return result;
            }
            catch (Exception ex)
            {
                // The {@Exception} placeholder passes the exception as a structured value, and the
                // bare throw that follows keeps the original stack trace.
                _logger.Error("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        
        #endregion
    }
}
