/*
 * Wraps another joint-element instance creator and logs every TryCreate call around it. The
 * arguments are written to the Debug log first. The wrapped creator then does the real work, and
 * its bool result and elapsed whole milliseconds are logged afterwards. If the wrapped call
 * throws, the exception is logged at Warning level and rethrown unchanged, so callers see the same
 * outcome as they would without the wrapper.
 */
#pragma warning disable 1591

using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Logging;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ServerUtils.Trace
{
    /// <summary>
    /// Tells the debugger to step over this wrapper, so stepping into TryCreate lands in the
    /// wrapped creator instead.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentJointElementInstanceCreator : IConcurrentJointElementInstanceCreator
    {
        /// <summary>
        /// The wrapped creator that each call is forwarded to; it is set once in the constructor
        /// and never replaced.
        /// </summary>
        private readonly IConcurrentJointElementInstanceCreator __item0;

        private readonly ILogger _logger;

        internal CallLoggerForConcurrentJointElementInstanceCreator(IConcurrentJointElementInstanceCreator __value, ILogger logger)
        {
            // Both dependencies go through the argument guard before either field is assigned.
            Guard.ThrowIf.Argument.IsNull(__value);
            Guard.ThrowIf.Argument.IsNull(logger);

            _logger = logger;
            __item0 = __value;
        }

        /// <summary>
        /// Gives back exactly the wrapped creator's bool result and out instance; the wrapper only
        /// adds logging around them.
        /// </summary>
        public bool TryCreate(TargetProductInfo target, RepositoryWriteAccess writeAccess, ModelId jointElementProductId, TransformationMatrix jointElementTransformation, ConnectionForJointElement? connection, [MaybeNullWhen(false)] out IProductInstance instance)
        {
            var __operation = $"Eldeza.ServerUtils.Trace.ConcurrentJointElementInstanceCreator.{nameof(TryCreate)}";

            var __arguments = new StringBuilder();

            __arguments.Append($"Eldeza.ServerUtils.Trace.TargetProductInfo {nameof(target)} = {target} ");
            __arguments.Append($"Eldeza.ModelsRepository.Connection.RepositoryWriteAccess {nameof(writeAccess)} = {writeAccess} ");
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.ModelId {nameof(jointElementProductId)} = {jointElementProductId} ");
            __arguments.Append($"Prisarix.Common.ValueObjects.Common.TransformationMatrix {nameof(jointElementTransformation)} = {jointElementTransformation} ");
            // A null connection interpolates as empty text, so this fragment ends in "connection =
            // " with nothing after the equals sign.
            __arguments.Append($"Eldeza.ModelsRepository.BasicData.ConnectionForJointElement? {nameof(connection)} = {connection} ");

            _logger.Debug<string, string>("{MethodName} is called {Arguments}", __operation, __arguments.ToString());

            // Started only after the arguments are logged, so the measured time covers the wrapped
            // call alone.
            var __stopWatch = Stopwatch.StartNew();

            try
            {
                var __returnValue = __item0.TryCreate(target, writeAccess, jointElementProductId, jointElementTransformation, connection, out instance);

                __stopWatch.Stop();
                // ElapsedMilliseconds counts whole milliseconds, so a call that takes 0.7 ms is
                // logged as 0.
                _logger.Debug<string, bool, long>("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __operation, __returnValue, __stopWatch.ElapsedMilliseconds);

                return __returnValue;
            }
            catch (Exception __ex)
            {
                _logger.Warning<string, Exception>("{MethodName} throws {@Exception}", __operation, __ex);
                // This rethrows the original exception with its stack trace; no elapsed time is
                // logged on this path, because the stopwatch is read only on success.
                throw;
            }
        }
    }
}
