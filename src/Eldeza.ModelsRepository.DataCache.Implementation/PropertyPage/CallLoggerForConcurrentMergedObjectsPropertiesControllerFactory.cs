/*
 * Wraps another IConcurrentMergedObjectsPropertiesControllerFactory and logs each Create call. The
 * consumer id is logged at Debug before the call is passed through, the created controller and the
 * elapsed milliseconds after it. Failures are logged at Warning and rethrown unchanged.
 */
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;

namespace Eldeza.ModelsRepository.DataCache.Implementation.PropertyPage
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentMergedObjectsPropertiesControllerFactory : IConcurrentMergedObjectsPropertiesControllerFactory
    {
        private readonly IConcurrentMergedObjectsPropertiesControllerFactory __item0;
        private readonly ILogger _logger;

        /// <summary>
        /// Null checks run before assignment, so the wrapper cannot be built around a missing
        /// factory or logger.
        /// </summary>
        internal CallLoggerForConcurrentMergedObjectsPropertiesControllerFactory(IConcurrentMergedObjectsPropertiesControllerFactory __value, ILogger logger)
        {
            ThrowIf.Argument.IsNull(__value, nameof(__value));
            ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;
            __item0 = __value;
        }

        public IConcurrentMergedObjectsPropertiesController Create(InstanceId consumerId)
        {
            // This is the wrapped factory's method name, so entries match those of the real
            // implementation.
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.PropertyPage.ConcurrentMergedObjectsPropertiesControllerFactory.Create";
            var arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId consumerId = {consumerId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopwatch = Stopwatch.StartNew();
            try
            {
                // The returned controller is passed back as is; the wrapper neither caches nor
                // wraps it.
                var result = __item0.Create(consumerId);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                // The exception goes to the logger as a structured object, then the bare throw
                // preserves its stack trace.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
}
