/*
 * Decorates a set-vs-set value conflict data provider with debug logging of each GetData call. The
 * wrapped object is cast in the constructor. Each call then logs its arguments and forwards to the
 * inner provider. Afterwards it logs either the result with the elapsed milliseconds, or the
 * exception as a warning before rethrowing it unchanged. The wrapper returns the inner result as
 * is.
 */
#region Usings

using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

using Eldeza.Interceptors;

using Prisarix.Common.Logging;

using IMergeRepositoryReadAccess
    = global::Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess;
using SetVsSetValueConflict
    = global::Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations.Value.SetVsSetValueConflict;
using SetVsSetValueConflictData
    = global::Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations.Value.SetVsSetValueConflictData;

#endregion

namespace Eldeza.Collaboration.Merge.Data.Providers.Conflicts.OverlappingOperations.Value
{
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over this wrapper and into the inner provider.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentSetVsSetValueConflictDataProvider
        : IConcurrentSpecificMergeConflictDataProvider<SetVsSetValueConflict, SetVsSetValueConflictData>
    {
        [SuppressMessage("ReSharper", "ArrangeTypeMemberModifiers")]
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        [SuppressMessage("ReSharper", "RedundantArgumentDefaultValue")]
        private readonly IConcurrentSpecificMergeConflictDataProvider __item0;

        /// <summary>
        /// Typed view of the wrapped object, through which GetData forwards.
        /// </summary>
        [SuppressMessage("ReSharper", "ArrangeTypeMemberModifiers")]
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        [SuppressMessage("ReSharper", "RedundantArgumentDefaultValue")]
        private readonly IConcurrentSpecificMergeConflictDataProvider<SetVsSetValueConflict, SetVsSetValueConflictData> __item1;
        
        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        /// <summary>
        /// The inner provider arrives as object. Both casts below throw InvalidCastException if it
        /// lacks either provider interface, so a wrong registration fails here instead of at the
        /// first call.
        /// </summary>
        internal CallLoggerForConcurrentSetVsSetValueConflictDataProvider(object __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = (IConcurrentSpecificMergeConflictDataProvider)__value;
            __item1 = (IConcurrentSpecificMergeConflictDataProvider<SetVsSetValueConflict, SetVsSetValueConflictData>)__value;
        }

        public SetVsSetValueConflictData GetData(IMergeRepositoryReadAccess readAccess, SetVsSetValueConflict conflict)
        {
            // Names the wrapped provider's method rather than this class, so log entries point at
            // the real implementation.
            const string __methodName = "Eldeza.Collaboration.Merge.Data.Providers.Conflicts.OverlappingOperations.Value.ConcurrentSetVsSetValueConflictDataProvider.GetData";
            {
                var __builder = new System.Text.StringBuilder();
                // Interpolation uses each argument's ToString, and a null argument appears as
                // empty text.
                __builder.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
                __builder.Append($"Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations.Value.SetVsSetValueConflict conflict = {conflict} ");
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __builder.ToString());
            }

            // Started after the argument logging, so the measured time covers only the inner call.
            var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result = __item1.GetData(readAccess, conflict);
                // Stopped before the result is logged, so the time spent logging is not counted.
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception __exception)
            {
                // Only the failure is logged on this path, with no elapsed time recorded.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                // A bare throw rethrows the same exception with its original stack trace.
                throw;
            }
        }

    }

}
