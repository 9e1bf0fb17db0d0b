/*
 * Wraps a trace cutter and logs each TryTransverselyIncutObjectToTrace call. The write access,
 * work product, view, grips and transformation are described at Debug level, and then the wrapped
 * cutter performs the incut. After that, the bool result and elapsed whole milliseconds are
 * logged. The grips list is recorded as fixed text rather than its contents. Exceptions are logged
 * at Warning level and rethrown unchanged.
 */
#pragma warning disable 1591

using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Logging;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ServerUtils.Trace
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentTraceCutter : IConcurrentTraceCutter
    {
        /// <summary>
        /// The wrapped cutter that does the incut; it is assigned once in the constructor.
        /// </summary>
        private readonly IConcurrentTraceCutter __item0;

        private readonly ILogger _logger;

        internal CallLoggerForConcurrentTraceCutter(IConcurrentTraceCutter __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value);
            Guard.ThrowIf.Argument.IsNull(logger);

            _logger = logger;
            __item0 = __value;
        }

        /// <summary>
        /// Returns the wrapped cutter's result and out trace id unchanged; the id is not included
        /// in any log message.
        /// </summary>
        public bool TryTransverselyIncutObjectToTrace(RepositoryWriteAccess writeAccess, ProductInstanceId workProductId, ViewId viewId, ReadOnlyList<InstanceGrip> grips, TransformationMatrix transformationForGrips, out ProductInstanceId traceId)
        {
            var __operation = $"Eldeza.ServerUtils.Trace.ConcurrentTraceCutter.{nameof(TryTransverselyIncutObjectToTrace)}";

            var __arguments = new StringBuilder();

            __arguments.Append($"Eldeza.ModelsRepository.Connection.RepositoryWriteAccess {nameof(writeAccess)} = {writeAccess} ");
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.ProductInstanceId {nameof(workProductId)} = {workProductId} ");
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.ViewId {nameof(viewId)} = {viewId} ");
            // The grips are not interpolated: this fragment is constant text, so the log never
            // shows which grips were passed.
            __arguments.Append($"Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<Eldeza.ModelsRepository.BasicData.InstanceGrip> {nameof(grips)} = RefLike type without ToString() method ");
            __arguments.Append($"Prisarix.Common.ValueObjects.Common.TransformationMatrix {nameof(transformationForGrips)} = {transformationForGrips} ");

            _logger.Debug<string, string>("{MethodName} is called {Arguments}", __operation, __arguments.ToString());

            var __stopWatch = Stopwatch.StartNew();

            try
            {
                // The grips are still forwarded unchanged, even though they are not rendered in
                // the log.
                var __returnValue = __item0.TryTransverselyIncutObjectToTrace(writeAccess, workProductId, viewId, grips, transformationForGrips, out traceId);

                __stopWatch.Stop();
                // Only the bool is logged, so a successful cut shows "True" and the elapsed
                // milliseconds but not the new trace id.
                _logger.Debug<string, bool, long>("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __operation, __returnValue, __stopWatch.ElapsedMilliseconds);

                return __returnValue;
            }
            catch (Exception __ex)
            {
                _logger.Warning<string, Exception>("{MethodName} throws {@Exception}", __operation, __ex);
                // This rethrows the original exception; the caller receives it exactly as the
                // wrapped cutter raised it.
                throw;
            }
        }
    }
}
