/*
 * Wraps the data provider for conflicts about a removed but still used product family, logging
 * around each GetData call. The constructor casts the single wrapped object to the provider
 * interfaces. GetData records the arguments at debug level and times the forwarded call. It then
 * records the result with its duration, or, on an exception, records a warning and rethrows. The
 * returned data is passed through untouched.
 */
#region Usings

using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

using Eldeza.Interceptors;

using Prisarix.Common.Logging;

using IMergeRepositoryReadAccess
    = global::Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess;
using RemovedUsedProductFamilyConflict
    = global::Eldeza.Collaboration.Merge.Data.Conflicts.RemovedUsedInstance.ProductFamily.RemovedUsedProductFamilyConflict;
using RemovedUsedProductFamilyConflictData
    = global::Eldeza.Collaboration.Merge.Data.Conflicts.RemovedUsedInstance.ProductFamily.RemovedUsedProductFamilyConflictData;

#endregion

namespace Eldeza.Collaboration.Merge.Data.Providers.Conflicts.RemovedUsedInstance.ProductFamily
{
    /// <summary>
    /// Stepping in the debugger skips this class and lands in the wrapped provider.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentRemovedUsedProductFamilyConflictDataProvider
        : IConcurrentSpecificMergeConflictDataProvider<RemovedUsedProductFamilyConflict, RemovedUsedProductFamilyConflictData>
    {
        /// <summary>
        /// Set from the same wrapped object as the field below.
        /// </summary>
        [SuppressMessage("ReSharper", "ArrangeTypeMemberModifiers")]
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        [SuppressMessage("ReSharper", "RedundantArgumentDefaultValue")]
        private readonly IConcurrentSpecificMergeConflictDataProvider __item0;

        /// <summary>
        /// The reference through which calls are forwarded.
        /// </summary>
        [SuppressMessage("ReSharper", "ArrangeTypeMemberModifiers")]
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        [SuppressMessage("ReSharper", "RedundantArgumentDefaultValue")]
        private readonly IConcurrentSpecificMergeConflictDataProvider<RemovedUsedProductFamilyConflict, RemovedUsedProductFamilyConflictData> __item1;
        
        /// <summary>
        /// Receives every debug and warning entry this wrapper writes.
        /// </summary>
        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        /// <summary>
        /// Takes the wrapped provider as object, plus the logger. A null for either throws before
        /// any cast is attempted.
        /// </summary>
        internal CallLoggerForConcurrentRemovedUsedProductFamilyConflictDataProvider(object __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            // Both casts must succeed, so the wrapped object has to implement both the non-generic
            // and the generic interface.
            __item0 = (IConcurrentSpecificMergeConflictDataProvider)__value;
            __item1 = (IConcurrentSpecificMergeConflictDataProvider<RemovedUsedProductFamilyConflict, RemovedUsedProductFamilyConflictData>)__value;
        }

        public RemovedUsedProductFamilyConflictData GetData(IMergeRepositoryReadAccess readAccess, RemovedUsedProductFamilyConflict conflict)
        {
            // Refers to the wrapped provider's method, so the logs read as if that method itself
            // were traced.
            const string __methodName = "Eldeza.Collaboration.Merge.Data.Providers.Conflicts.RemovedUsedInstance.ProductFamily.ConcurrentRemovedUsedProductFamilyConflictDataProvider.GetData";
            {
                // Each argument appears with its full type name, its name and its ToString text.
                var __builder = new System.Text.StringBuilder();
                __builder.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
                __builder.Append($"Eldeza.Collaboration.Merge.Data.Conflicts.RemovedUsedInstance.ProductFamily.RemovedUsedProductFamilyConflict conflict = {conflict} ");
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __builder.ToString());
            }

            // The clock covers the forwarded call and none of the logging before it.
            var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Any exception from here falls to the catch below.
                var __result = __item1.GetData(readAccess, conflict);
                __stopwatch.Stop();
                // The result itself is passed as the ReturnValue of the entry.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception __exception)
            {
                // Written at warning level with the method name; elapsed time is not logged on
                // this path.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                // throw; keeps the original exception and its stack trace.
                throw;
            }
        }

    }

}
