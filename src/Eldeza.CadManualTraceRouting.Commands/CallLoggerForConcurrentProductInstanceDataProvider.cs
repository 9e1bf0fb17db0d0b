/*
 * Wraps another product instance data provider and forwards each lookup to it. Before the call it
 * logs the argument at debug level, and afterwards it logs the returned value and the elapsed
 * milliseconds. If the inner lookup throws, the exception is logged as a warning and rethrown, so
 * callers see the inner provider's behaviour. The explicit interface member delegates to the
 * public method, so both call paths are logged.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;

namespace Eldeza.CadManualTraceRouting.Commands
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentProductInstanceDataProvider : IConcurrentProductInstanceDataProvider
    {
        private readonly IConcurrentProductInstanceDataProvider _innerProvider;
        private readonly ILogger _logger;

        internal CallLoggerForConcurrentProductInstanceDataProvider(IConcurrentProductInstanceDataProvider innerProvider, ILogger logger)
        {
            // Both dependencies are required, so a null argument fails at construction instead of
            // at the first lookup.
            Guard.ThrowIf.Argument.IsNull(innerProvider, nameof(innerProvider));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            _innerProvider = innerProvider;
        }

        public IProductInstanceData TryGetProductInstanceData(in ProductInstanceId productInstanceId)
        {
            const string methodName = "Eldeza.CadManualTraceRouting.Commands.ConcurrentProductInstanceDataProvider.TryGetProductInstanceData";
            
            var sb = new StringBuilder();
            sb.Append($"Eldeza.ModelsRepository.DataProvider.ProductInstanceId productInstanceId = {productInstanceId} ");
            
            _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());

            var stopWatch = Stopwatch.StartNew();

            try
            {
                var returnValue = _innerProvider.TryGetProductInstanceData(in productInstanceId);
                
                // The stopwatch is stopped before the return log is written, so the reported time
                // covers only the inner lookup.
                stopWatch.Stop();
            
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", 
                    methodName, returnValue, stopWatch.ElapsedMilliseconds);
                
                return returnValue;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                // A bare throw rethrows the same exception with its stack trace intact; no elapsed
                // time is logged on this path.
                throw;
            }
        }

        IProductInstanceData IConcurrentProductInstanceDataProvider.TryGetProductInstanceData(in ProductInstanceId productInstanceId)
        {
            return TryGetProductInstanceData(in productInstanceId);
        }
    }
}
