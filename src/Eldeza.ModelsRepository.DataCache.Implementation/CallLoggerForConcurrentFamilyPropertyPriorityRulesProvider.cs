/*
 * Logging proxy for a family property priority rules provider: GetPriorityOrder writes a Debug
 * entry with the facade id, times the wrapped call, and logs either the returned dictionary and
 * elapsed milliseconds or a Warning before rethrowing.
 */
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    [global::System.Diagnostics.DebuggerStepThrough()]
    internal sealed class CallLoggerForConcurrentFamilyPropertyPriorityRulesProvider : global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentFamilyPropertyPriorityRulesProvider
    {
        readonly global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentFamilyPropertyPriorityRulesProvider __item0;
        readonly global::Prisarix.Common.Logging.ILogger _logger;
        /// <summary>
        /// Unlike a proxy that takes object, this one takes the single interface it forwards to, so
        /// no cast is needed and a null argument is the only construction failure.
        /// </summary>
        internal CallLoggerForConcurrentFamilyPropertyPriorityRulesProvider(global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentFamilyPropertyPriorityRulesProvider __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }
        public global::Prisarix.Collections.WriteProtected.Constant.Dictionary.ConstantDictionary<global::Eldeza.ModelsRepository.DataProvider.DataValueFieldId, int> GetPriorityOrder(global::Eldeza.ModelsRepository.DataProvider.FamilyFacadeId facadeId)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentFamilyPropertyPriorityRulesProvider.GetPriorityOrder";
            var arguments = new global::System.Text.StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.FamilyFacadeId facadeId = {facadeId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var startedAt = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The wrapped provider's dictionary is returned as is; the proxy neither copies it
                // nor inspects it.
                var result = __item0.GetPriorityOrder(facadeId);
                startedAt.Stop();
                // The dictionary is passed to the logger as ReturnValue, so how it is rendered
                // depends on the logger. The time excludes the log writes before and after the
                // call.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, startedAt.ElapsedMilliseconds);
                return result;
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
    }
}
