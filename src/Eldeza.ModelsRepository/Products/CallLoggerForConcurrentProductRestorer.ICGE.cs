/*
 * Decorates an IConcurrentSpecificDeprecatableRestorer with call logging. Each method writes a
 * Debug entry with its arguments, forwards the call while a Stopwatch times it, then logs the
 * elapsed milliseconds, and the result where there is one. If the wrapped call throws, a Warning
 * carrying the exception is written and the exception is rethrown. Results and exceptions pass
 * through unchanged, so this proxy can stand wherever the interface is expected.
 */
using Eldeza.Interceptors;
using System;
using System.Diagnostics;
using System.Text;

namespace Eldeza.ModelsRepository.Products
{
    /// <summary>Включает опцию ведения протокола для экземпляра <see cref="IConcurrentSpecificDeprecatableRestorer"/>.</summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentProductRestorer : IConcurrentSpecificDeprecatableRestorer
    {
        /// <summary>
        /// The wrapped restorer that every call is forwarded to.
        /// </summary>
        private readonly IConcurrentSpecificDeprecatableRestorer __item0;
        private readonly Prisarix.Common.Logging.ILogger _logger;
        internal CallLoggerForConcurrentProductRestorer(IConcurrentSpecificDeprecatableRestorer __value, Prisarix.Common.Logging.ILogger logger)
        {
            // Both arguments are required, and the checks run before any field is assigned.
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }
        /// <inheritdoc/>
        public bool CanWorkWith(Objects.IDeprecatable deprecatable)
        {
            // The logged name is a fixed string for ConcurrentProductRestorer rather than this
            // proxy, so log entries read as if they came from the wrapped restorer.
            var methodName = "Eldeza.ModelsRepository.Products.ConcurrentProductRestorer.CanWorkWith";
            var stringBuilder = new StringBuilder();
            // The argument is rendered through string interpolation, that is through its ToString;
            // a null argument shows as empty text.
            stringBuilder.Append($"Eldeza.ModelsRepository.Objects.IDeprecatable deprecatable = {deprecatable} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            var sw = Stopwatch.StartNew();
            try
            {
                var result = __item0.CanWorkWith(deprecatable);
                sw.Stop();
                // ElapsedMilliseconds is a whole number, so a call that finishes in under one
                // millisecond logs as 0.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, sw.ElapsedMilliseconds);
                return result;
            }
            catch (Exception ex)
            {
                // throw; rethrows the same exception with its original stack trace, so callers see
                // what they would see without the proxy.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        /// <inheritdoc/>
        public void Restore(Eldeza.ModelsRepository.Connection.ICloningRepositoryAccess access, Objects.IDeprecatable deprecatable, DeprecatableRestoringStrategy restoringStrategy)
        {
            var methodName = "Eldeza.ModelsRepository.Products.ConcurrentProductRestorer.Restore";
            var stringBuilder = new StringBuilder();
            stringBuilder.Append($"Eldeza.ModelsRepository.Connection.ICloningRepositoryAccess access = {access} ");
            stringBuilder.Append($"Eldeza.ModelsRepository.Objects.IDeprecatable deprecatable = {deprecatable} ");
            stringBuilder.Append($"Eldeza.ModelsRepository.DeprecatableRestoringStrategy restoringStrategy = {restoringStrategy} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            var sw = Stopwatch.StartNew();
            try
            {
                __item0.Restore(access, deprecatable, restoringStrategy);
                sw.Stop();
                // Restore returns void, so the success entry carries only the elapsed time.
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
    }
}
