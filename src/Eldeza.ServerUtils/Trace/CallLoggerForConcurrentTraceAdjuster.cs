/*
 * Wraps a trace adjuster so that each of its two operations is logged. MoveTraceEnd and
 * TrySplitTraceForIncut each log their arguments at Debug level, forward to the wrapped adjuster,
 * and log the elapsed whole milliseconds afterwards. For TrySplitTraceForIncut the bool result is
 * logged as well. Any exception is logged at Warning level and rethrown, and the two methods share
 * no state beyond the wrapped adjuster and logger.
 */
#pragma warning disable 1591

using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Logging;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ServerUtils.Trace
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentTraceAdjuster : IConcurrentTraceAdjuster
    {
        /// <summary>
        /// The wrapped adjuster that both methods forward to.
        /// </summary>
        private readonly IConcurrentTraceAdjuster __item0;

        private readonly ILogger _logger;

        internal CallLoggerForConcurrentTraceAdjuster(IConcurrentTraceAdjuster __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value);
            Guard.ThrowIf.Argument.IsNull(logger);

            _logger = logger;
            __item0 = __value;
        }

        /// <summary>
        /// Nothing is returned, so success is logged as elapsed time alone.
        /// </summary>
        public void MoveTraceEnd(IProductInstance trace, Vector3 endDirection, SpaceVector offset)
        {
            var __operation = $"Eldeza.ServerUtils.Trace.ConcurrentTraceAdjuster.{nameof(MoveTraceEnd)}";

            var __arguments = new StringBuilder();

            __arguments.Append($"Eldeza.ModelsRepository.Products.IProductInstance {nameof(trace)} = {trace} ");
            __arguments.Append($"Prisarix.Common.ValueObjects.Common.Vector3 {nameof(endDirection)} = {endDirection} ");
            // Direction and offset are rendered through their ToString, so their log text depends
            // on those types.
            __arguments.Append($"Prisarix.Common.ValueObjects.Common.SpaceVector {nameof(offset)} = {offset} ");

            _logger.Debug<string, string>("{MethodName} is called {Arguments}", __operation, __arguments.ToString());

            var __stopWatch = Stopwatch.StartNew();

            try
            {
                // All three arguments are forwarded unchanged; any change to the trace is made by
                // the wrapped adjuster, not here.
                __item0.MoveTraceEnd(trace, endDirection, offset);

                __stopWatch.Stop();
                _logger.Debug<string, long>("{MethodName} returns for {ElapsedTime} ms", __operation, __stopWatch.ElapsedMilliseconds);
            }
            catch (Exception __ex)
            {
                _logger.Warning<string, Exception>("{MethodName} throws {@Exception}", __operation, __ex);
                throw;
            }
        }

        /// <summary>
        /// Returns the wrapped adjuster's bool result unchanged; the write access is only logged
        /// and passed on.
        /// </summary>
        public bool TrySplitTraceForIncut(TargetProductInfo target, ConnectionForJointElement connectionForJointElement, SpaceVector offsetAlongTrace, Distance jointElementTrunkLength, RepositoryWriteAccess writeAccess)
        {
            var __operation = $"Eldeza.ServerUtils.Trace.ConcurrentTraceAdjuster.{nameof(TrySplitTraceForIncut)}";

            var __arguments = new StringBuilder();

            __arguments.Append($"Eldeza.ServerUtils.Trace.TargetProductInfo {nameof(target)} = {target} ");
            __arguments.Append($"Eldeza.ModelsRepository.BasicData.ConnectionForJointElement {nameof(connectionForJointElement)} = {connectionForJointElement} ");
            __arguments.Append($"Prisarix.Common.ValueObjects.Common.SpaceVector {nameof(offsetAlongTrace)} = {offsetAlongTrace} ");
            __arguments.Append($"Prisarix.Common.ValueObjects.Common.Distance {nameof(jointElementTrunkLength)} = {jointElementTrunkLength} ");
            // Five fragments, each followed by a space, make up the Arguments text in parameter
            // order.
            __arguments.Append($"Eldeza.ModelsRepository.Connection.RepositoryWriteAccess {nameof(writeAccess)} = {writeAccess} ");

            _logger.Debug<string, string>("{MethodName} is called {Arguments}", __operation, __arguments.ToString());

            var __stopWatch = Stopwatch.StartNew();

            try
            {
                // The stopwatch started just before this call, so the logged time excludes
                // building the argument text.
                var __returnValue = __item0.TrySplitTraceForIncut(target, connectionForJointElement, offsetAlongTrace, jointElementTrunkLength, writeAccess);

                __stopWatch.Stop();
                _logger.Debug<string, bool, long>("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __operation, __returnValue, __stopWatch.ElapsedMilliseconds);

                return __returnValue;
            }
            catch (Exception __ex)
            {
                // The same Warning message shape as MoveTraceEnd; only the operation name differs
                // between the two methods.
                _logger.Warning<string, Exception>("{MethodName} throws {@Exception}", __operation, __ex);
                throw;
            }
        }
    }
}
