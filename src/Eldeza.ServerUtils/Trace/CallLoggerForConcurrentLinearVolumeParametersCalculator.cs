/*
 * Puts call logging in front of a linear-volume parameter calculator. Both connection points are
 * logged at Debug level, the wrapped calculator computes the segment parameters, and the bool
 * result with its elapsed time is logged before being returned. The method is exposed publicly and
 * also through an explicit interface implementation that forwards to the public one, so calls by
 * either route pass through the same logging. Failures are logged at Warning level and rethrown.
 */
#pragma warning disable 1591

using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.Logging;

namespace Eldeza.ServerUtils.Trace
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentLinearVolumeParametersCalculator : IConcurrentLinearVolumeParametersCalculator
    {
        private readonly IConcurrentLinearVolumeParametersCalculator __item0;

        private readonly ILogger _logger;

        internal CallLoggerForConcurrentLinearVolumeParametersCalculator(IConcurrentLinearVolumeParametersCalculator __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value);
            Guard.ThrowIf.Argument.IsNull(logger);

            _logger = logger;
            __item0 = __value;
        }

        /// <summary>
        /// MaybeNullWhen(false) tells nullable analysis that parameters may be null when false
        /// comes back; the value itself comes straight from the wrapped calculator.
        /// </summary>
        public bool TryCalculateSegmentParameters(in ConnectionPointParameters beginConnectionPoint, in ConnectionPointParameters endConnectionPoint, [MaybeNullWhen(false)] out LinearVolumeSegmentParameters parameters)
        {
            var __operation = $"Eldeza.ServerUtils.Trace.ConcurrentLinearVolumeParametersCalculator.{nameof(TryCalculateSegmentParameters)}";

            var __arguments = new StringBuilder();

            __arguments.Append($"Eldeza.ModelsRepository.BasicData.ConnectionPointParameters {nameof(beginConnectionPoint)} = {beginConnectionPoint} ");
            __arguments.Append($"Eldeza.ModelsRepository.BasicData.ConnectionPointParameters {nameof(endConnectionPoint)} = {endConnectionPoint} ");

            _logger.Debug<string, string>("{MethodName} is called {Arguments}", __operation, __arguments.ToString());

            var __stopWatch = Stopwatch.StartNew();

            try
            {
                // Both points are forwarded by read-only reference, matching the wrapped
                // signature; the wrapped call assigns the out parameters, which C# requires before
                // this method returns normally.
                var __returnValue = __item0.TryCalculateSegmentParameters(in beginConnectionPoint, in endConnectionPoint, out parameters);

                __stopWatch.Stop();
                _logger.Debug<string, bool, long>("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __operation, __returnValue, __stopWatch.ElapsedMilliseconds);

                return __returnValue;
            }
            catch (Exception __ex)
            {
                // On failure the out parameters is never read by the caller, because the exception
                // propagates.
                _logger.Warning<string, Exception>("{MethodName} throws {@Exception}", __operation, __ex);
                throw;
            }
        }

        /// <summary>
        /// Calls made through the interface land here rather than on the public method; forwarding
        /// to it means those calls are logged exactly once, like direct calls.
        /// </summary>
        bool IConcurrentLinearVolumeParametersCalculator.TryCalculateSegmentParameters(in ConnectionPointParameters beginConnectionPoint, in ConnectionPointParameters endConnectionPoint, out LinearVolumeSegmentParameters parameters)
        {
            return TryCalculateSegmentParameters(in beginConnectionPoint, in endConnectionPoint, out parameters);
        }
    }
}
