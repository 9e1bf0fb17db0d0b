/*
 * Logs calls to a wrapped trace axis resetter: the trace is written to the Debug log, the wrapped
 * ResetTraceAxisToZero runs, and its duration in whole milliseconds is logged. An exception is
 * logged at Warning level and rethrown unchanged.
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
    internal sealed class CallLoggerForConcurrentTraceAxisResetter : IConcurrentTraceAxisResetter
    {
        private readonly IConcurrentTraceAxisResetter __item0;

        private readonly ILogger _logger;

        internal CallLoggerForConcurrentTraceAxisResetter(IConcurrentTraceAxisResetter __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value);
            Guard.ThrowIf.Argument.IsNull(logger);

            _logger = logger;
            __item0 = __value;
        }

        public void ResetTraceAxisToZero(IProductInstance trace)
        {
            var __operation = $"Eldeza.ServerUtils.Trace.ConcurrentTraceAxisResetter.{nameof(ResetTraceAxisToZero)}";

            var __arguments = new StringBuilder();

            // A null trace interpolates as empty text, so the line reads "trace = " with nothing
            // after the equals sign.
            __arguments.Append($"Eldeza.ModelsRepository.Products.IProductInstance {nameof(trace)} = {trace} ");

            _logger.Debug<string, string>("{MethodName} is called {Arguments}", __operation, __arguments.ToString());

            var __stopWatch = Stopwatch.StartNew();

            try
            {
                // The reset itself happens entirely in the wrapped resetter; this wrapper passes
                // the same instance through.
                __item0.ResetTraceAxisToZero(trace);

                __stopWatch.Stop();
                // ElapsedMilliseconds truncates, so a reset that takes 0.4 ms is logged as 0 ms.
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
