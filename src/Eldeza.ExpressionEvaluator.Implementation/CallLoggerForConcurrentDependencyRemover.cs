/*
 * Wraps an IConcurrentDependencyRemover so that CleanupDependencies is logged. The arguments are
 * logged at Debug before the inner call. Afterwards, the returned string and the elapsed
 * milliseconds are logged at Debug, or the exception is logged at Warning before a rethrow. The
 * inner remover and the logger must be non-null at construction. The TItem constraint is repeated
 * so the generic call can be forwarded unchanged.
 */
using Eldeza.Interceptors;
using Prisarix.Common.Logging;
using Prisarix.Collections.WriteProtected.Constant.List;
using System.Diagnostics;

namespace Eldeza.ExpressionEvaluator.Implementation
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentDependencyRemover : IConcurrentDependencyRemover
    {
        private readonly IConcurrentDependencyRemover __item0;
        private readonly ILogger _logger;

        internal CallLoggerForConcurrentDependencyRemover(IConcurrentDependencyRemover __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }

        public string CleanupDependencies<TItem>(string expression, ConstantList<TItem> dependencies, out ConstantList<TItem> cleanedDependencies) where TItem : IEquatable<TItem>
        {
            const string methodName = "Eldeza.ExpressionEvaluator.Implementation.ConcurrentDependencyRemover.CleanupDependencies";
            var sb = new System.Text.StringBuilder();
            sb.Append($"string expression = {expression} ");
            // The list is logged through its own ToString text. The cleaned list returned through
            // the out parameter is never logged.
            sb.Append($"Prisarix.Collections.WriteProtected.Constant.List.ConstantList<TItem> dependencies = {dependencies} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
            var sw = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The out argument is handed straight to the inner call, so whatever the inner
                // call assigns reaches the caller unchanged.
                var __ret = __item0.CleanupDependencies(expression, dependencies, out cleanedDependencies);
                sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __ret, sw.ElapsedMilliseconds);
                return __ret;
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                throw;
            }
        }
    }
}
