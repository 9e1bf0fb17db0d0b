/*
 * Logs every call to a wrapped parametric updater. The trace instance is written to the Debug log,
 * the wrapped Update runs, and its duration in whole milliseconds is logged afterwards. An
 * exception is logged at Warning level and rethrown, so the caller still sees the failure.
 */
#pragma warning disable 1591

using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Logging;

namespace Eldeza.ServerUtils.Trace
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentParametricUpdater : IConcurrentParametricUpdater
    {
        private readonly IConcurrentParametricUpdater __item0;

        private readonly ILogger _logger;

        internal CallLoggerForConcurrentParametricUpdater(IConcurrentParametricUpdater __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value);
            Guard.ThrowIf.Argument.IsNull(logger);

            _logger = logger;
            __item0 = __value;
        }

        public void Update(IProductInstance trace)
        {
            var __operation = $"Eldeza.ServerUtils.Trace.ConcurrentParametricUpdater.{nameof(Update)}";

            var __arguments = new StringBuilder();

            // The instance is rendered with its ToString; a null trace appears as empty text after
            // the equals sign.
            __arguments.Append($"Eldeza.ModelsRepository.Products.IProductInstance {nameof(trace)} = {trace} ");

            _logger.Debug<string, string>("{MethodName} is called {Arguments}", __operation, __arguments.ToString());

            var __stopWatch = Stopwatch.StartNew();

            try
            {
                __item0.Update(trace);

                __stopWatch.Stop();
                // Update returns nothing, so this message carries only the operation name and
                // elapsed time.
                _logger.Debug<string, long>("{MethodName} returns for {ElapsedTime} ms", __operation, __stopWatch.ElapsedMilliseconds);
            }
            catch (Exception __ex)
            {
                _logger.Warning<string, Exception>("{MethodName} throws {@Exception}", __operation, __ex);
                throw;
            }
        }
    }
}
