/*
 * Logs calls to a repeater endpoint relocator that it wraps. The endpoint, instance, geometry and
 * preserved distance are logged at Debug level. The wrapped relocator then computes the new
 * endpoint, and the result and elapsed milliseconds are logged. A public method carries the
 * logging, and an explicit interface implementation forwards to it so that interface calls are
 * logged the same way. Exceptions are logged at Warning level and rethrown.
 */
#pragma warning disable 1591

using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Logging;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ServerUtils.Trace
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentRepeaterEndpointRelocator : IConcurrentRepeaterEndpointRelocator
    {
        private readonly IConcurrentRepeaterEndpointRelocator __item0;

        private readonly ILogger _logger;

        internal CallLoggerForConcurrentRepeaterEndpointRelocator(IConcurrentRepeaterEndpointRelocator __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value);
            Guard.ThrowIf.Argument.IsNull(logger);

            _logger = logger;
            __item0 = __value;
        }

        /// <summary>
        /// Returns exactly the endpoint the wrapped relocator computes; the input endpoint is taken
        /// by read-only reference and this method does not modify it.
        /// </summary>
        public ConnectionPointParameters RelocateAlongAxisToNearestBoundary(in ConnectionPointParameters repeaterEndpoint, IReadOnlyProductInstance repeaterInstance, TraceGeometry repeaterGeometry, Distance preservedDistanceToBoundary)
        {
            var __operation = $"Eldeza.ServerUtils.Trace.ConcurrentRepeaterEndpointRelocator.{nameof(RelocateAlongAxisToNearestBoundary)}";

            var __arguments = new StringBuilder();

            __arguments.Append($"Eldeza.ModelsRepository.BasicData.ConnectionPointParameters {nameof(repeaterEndpoint)} = {repeaterEndpoint} ");
            __arguments.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProductInstance {nameof(repeaterInstance)} = {repeaterInstance} ");
            __arguments.Append($"Eldeza.ModelsRepository.BasicData.TraceGeometry {nameof(repeaterGeometry)} = {repeaterGeometry} ");
            // Each fragment ends in a space, so the joined Arguments text carries one trailing
            // space after the distance.
            __arguments.Append($"Prisarix.Common.ValueObjects.Common.Distance {nameof(preservedDistanceToBoundary)} = {preservedDistanceToBoundary} ");

            _logger.Debug<string, string>("{MethodName} is called {Arguments}", __operation, __arguments.ToString());

            var __stopWatch = Stopwatch.StartNew();

            try
            {
                // The endpoint is forwarded by read-only reference; the other three arguments are
                // passed through as received.
                var __returnValue = __item0.RelocateAlongAxisToNearestBoundary(in repeaterEndpoint, repeaterInstance, repeaterGeometry, preservedDistanceToBoundary);

                __stopWatch.Stop();
                // The returned ConnectionPointParameters goes to the logger as a typed argument,
                // so it appears next to the elapsed milliseconds.
                _logger.Debug<string, ConnectionPointParameters, long>("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __operation, __returnValue, __stopWatch.ElapsedMilliseconds);

                return __returnValue;
            }
            catch (Exception __ex)
            {
                _logger.Warning<string, Exception>("{MethodName} throws {@Exception}", __operation, __ex);
                throw;
            }
        }

        /// <summary>
        /// Interface dispatch reaches this explicit implementation; forwarding to the public method
        /// keeps a single logged path for both kinds of call.
        /// </summary>
        ConnectionPointParameters IConcurrentRepeaterEndpointRelocator.RelocateAlongAxisToNearestBoundary(in ConnectionPointParameters repeaterEndpoint, IReadOnlyProductInstance repeaterInstance, TraceGeometry repeaterGeometry, Distance preservedDistanceToBoundary)
        {
            return RelocateAlongAxisToNearestBoundary(in repeaterEndpoint, repeaterInstance, repeaterGeometry, preservedDistanceToBoundary);
        }
    }
}
