/*
 * Logging proxy for the product cyclic dependency conflict data provider. Each GetData call is
 * written to the debug log with its arguments and passed on to the wrapped provider. A second
 * debug entry then records the returned data and the time taken. If the wrapped call throws, the
 * exception is logged as a warning and rethrown, so callers see the same failure they would see
 * without the proxy.
 */
#region Usings

using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

using Eldeza.Interceptors;

using Prisarix.Common.Logging;

using IMergeRepositoryReadAccess
    = global::Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess;
using ProductCyclicDependencyConflict
    = global::Eldeza.Collaboration.Merge.Data.Conflicts.ProductCyclicDependency.ProductCyclicDependencyConflict;
using ProductCyclicDependencyConflictData
    = global::Eldeza.Collaboration.Merge.Data.Conflicts.ProductCyclicDependency.ProductCyclicDependencyConflictData;

#endregion

namespace Eldeza.Collaboration.Merge.Data.Providers.Conflicts.ProductCyclicDependency
{
    /// <summary>
    /// The debugger steps through this proxy without stopping in it.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentProductCyclicDependencyConflictDataProvider
        : IConcurrentSpecificMergeConflictDataProvider<ProductCyclicDependencyConflict, ProductCyclicDependencyConflictData>
    {
        /// <summary>
        /// Non-generic view of the same wrapped object, cast in the constructor.
        /// </summary>
        [SuppressMessage("ReSharper", "ArrangeTypeMemberModifiers")]
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        [SuppressMessage("ReSharper", "RedundantArgumentDefaultValue")]
        private readonly IConcurrentSpecificMergeConflictDataProvider __item0;

        /// <summary>
        /// Generic view used to forward GetData.
        /// </summary>
        [SuppressMessage("ReSharper", "ArrangeTypeMemberModifiers")]
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        [SuppressMessage("ReSharper", "RedundantArgumentDefaultValue")]
        private readonly IConcurrentSpecificMergeConflictDataProvider<ProductCyclicDependencyConflict, ProductCyclicDependencyConflictData> __item1;
        
        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        /// <summary>
        /// Both arguments are null-checked before the casts. A wrapped object lacking either
        /// interface throws InvalidCastException during construction.
        /// </summary>
        internal CallLoggerForConcurrentProductCyclicDependencyConflictDataProvider(object __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = (IConcurrentSpecificMergeConflictDataProvider)__value;
            __item1 = (IConcurrentSpecificMergeConflictDataProvider<ProductCyclicDependencyConflict, ProductCyclicDependencyConflictData>)__value;
        }

        public ProductCyclicDependencyConflictData GetData(IMergeRepositoryReadAccess readAccess, ProductCyclicDependencyConflict conflict)
        {
            // Holds the full name of the wrapped provider's GetData, which is the MethodName value
            // of every log entry.
            const string __methodName = "Eldeza.Collaboration.Merge.Data.Providers.Conflicts.ProductCyclicDependency.ConcurrentProductCyclicDependencyConflictDataProvider.GetData";
            {
                // The arguments are concatenated into one string, each rendered with ToString and
                // followed by a space.
                var __builder = new System.Text.StringBuilder();
                __builder.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
                __builder.Append($"Eldeza.Collaboration.Merge.Data.Conflicts.ProductCyclicDependency.ProductCyclicDependencyConflict conflict = {conflict} ");
                // Logged before the call, so this entry appears even when the wrapped provider
                // throws.
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __builder.ToString());
            }

            // Timing starts only after the argument entry is written.
            var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result = __item1.GetData(readAccess, conflict);
                __stopwatch.Stop();
                // ElapsedMilliseconds is a whole number of milliseconds, so a call shorter than
                // one millisecond logs as 0.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception __exception)
            {
                // No result entry is written on failure; this warning takes its place.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                // Rethrown with throw; so the original stack trace is kept.
                throw;
            }
        }

    }

}
