/*
 * Decorates a concurrent graphical layout provider so that each TryGetGraphicalLayout call is
 * logged with its arguments, its result and its duration. Unlike the command handler wrappers, it
 * receives the inner provider already typed, so no cast is needed. The layout kind and cloning
 * access are passed through unchanged, and the out product comes straight from the inner provider.
 * Exceptions are logged at Warning and rethrown.
 */
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace Eldeza.Editor.Basic.Reactors.InsertProductInstance
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentGraphicalLayoutProductProvider : IConcurrentGraphicalLayoutProductProvider
    {
        private readonly IConcurrentGraphicalLayoutProductProvider _concurrentGraphicalLayoutProductProvider;
        private readonly ILogger _logger;

        /// <summary>
        /// The inner provider and the logger must both be non-null, and the guards throw otherwise.
        /// </summary>
        internal CallLoggerForConcurrentGraphicalLayoutProductProvider(
            IConcurrentGraphicalLayoutProductProvider __value,
            ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;
            _concurrentGraphicalLayoutProductProvider = __value;
        }

        public bool TryGetGraphicalLayout(
            GraphicalLayoutKind graphicalLayoutKind,
            ICloningRepositoryAccess cloningAccess,
            [MaybeNullWhen(false)] out IProduct graphicalLayoutProduct)
        {
            // The name logged is that of the wrapped provider, not this class.
            string methodName = "Eldeza.Editor.Basic.Reactors.InsertProductInstance.ConcurrentGraphicalLayoutProductProvider.TryGetGraphicalLayout";

            StringBuilder argumentsBuilder = new StringBuilder();

            argumentsBuilder.Append($"Eldeza.ModelsRepository.BasicData.DwgViewTemplate.GraphicalLayoutKind graphicalLayoutKind = {graphicalLayoutKind} ");
            // Both arguments are rendered with ToString. The enum shows its member name, or its
            // number when the value has no named member.
            argumentsBuilder.Append($"Eldeza.ModelsRepository.Connection.ICloningRepositoryAccess cloningAccess = {cloningAccess} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());

            // Started after the entry log, so only the inner lookup is timed.
            var __time = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                // The out product is written by the inner provider alone, whether the lookup
                // succeeds or fails.
                var result = _concurrentGraphicalLayoutProductProvider.TryGetGraphicalLayout(
                    graphicalLayoutKind,
                    cloningAccess,
                    out graphicalLayoutProduct);

                __time.Stop();

                // Only the boolean is logged, so a failed lookup shows as false with no reason,
                // and a found product is not rendered.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    methodName,
                    result,
                    __time.ElapsedMilliseconds);

                return result;
            }
            catch (Exception exception)
            {
                // No duration is logged on this path. The rethrow keeps the original stack trace.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);

                throw;
            }
        }
    }
}
