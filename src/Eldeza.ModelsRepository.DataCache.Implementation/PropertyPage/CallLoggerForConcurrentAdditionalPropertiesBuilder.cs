/*
 * Wraps another IConcurrentAdditionalPropertiesBuilder and logs each BuildAdditionalProperties
 * call around a straight pass-through to it. Arguments are logged at Debug before the call, and
 * the result with elapsed milliseconds after it. An exception is logged at Warning and then
 * rethrown unchanged, so callers see the same behaviour as with the wrapped builder.
 */
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataCache.PropertyPage;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace Eldeza.ModelsRepository.DataCache.Implementation.PropertyPage
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentAdditionalPropertiesBuilder : IConcurrentAdditionalPropertiesBuilder
    {
        private readonly IConcurrentAdditionalPropertiesBuilder __item0;
        private readonly ILogger _logger;

        /// <summary>
        /// Both arguments are checked before any field is set, so a null builder or logger fails
        /// here rather than on the first call.
        /// </summary>
        internal CallLoggerForConcurrentAdditionalPropertiesBuilder(IConcurrentAdditionalPropertiesBuilder __value, ILogger logger)
        {
            ThrowIf.Argument.IsNull(__value, nameof(__value));
            ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;
            __item0 = __value;
        }

        public IReadOnlyList<IPropertyDescriptionData> BuildAdditionalProperties(FamilyFacadeId facadeId, IReadOnlyList<FamilyId> familyIds, IRepositoryReadConnection readConnection)
        {
            // The logged name is the wrapped implementation's method, not this wrapper's, so log
            // entries read as if the real builder logged them.
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.PropertyPage.ConcurrentAdditionalPropertiesBuilder.BuildAdditionalProperties";
            var arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.FamilyFacadeId facadeId = {facadeId} ");
            arguments.Append($"System.Collections.Generic.IReadOnlyList<Eldeza.ModelsRepository.DataProvider.FamilyId> familyIds = {familyIds} ");
            arguments.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadConnection readConnection = {readConnection} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            // The stopwatch starts after the arguments are formatted, so the time covers only the
            // delegated call.
            var stopwatch = Stopwatch.StartNew();
            try
            {
                var result = __item0.BuildAdditionalProperties(facadeId, familyIds, readConnection);
                stopwatch.Stop();
                // Elapsed time is in whole milliseconds; a call under one millisecond logs 0.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                // The bare throw keeps the original stack trace; no timing is logged on this path.
                throw;
            }
        }
    }
}
