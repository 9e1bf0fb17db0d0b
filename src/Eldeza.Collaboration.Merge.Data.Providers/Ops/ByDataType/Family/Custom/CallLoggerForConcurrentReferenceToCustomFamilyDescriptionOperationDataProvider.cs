/*
 * Wraps one reference-field data provider and logs every call to its GetData method for
 * SetReferenceIdOperation and to its FieldId getter. The constructor casts the wrapped object to
 * four interfaces. GetData forwards through the field-level operation interface and FieldId
 * through the field-id provider interface, both on the same instance. Each call is logged at Debug
 * with its arguments, timed around the wrapped call, logged again with its result and elapsed
 * milliseconds, and returned unchanged. Exceptions are logged as Warnings and rethrown.
 */
using System.Diagnostics;
using System.Text;
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;
using Prisarix.Common.Guard;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Family.Custom
{
    
    /// <summary>
    /// The type arguments tie this provider to SetReferenceIdOperation and DataReferenceFieldId, so
    /// it accepts only that one operation type and reports a reference field id.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentReferenceToCustomFamilyDescriptionOperationDataProvider 
        : IConcurrentDataProviderForOperationOnCustomFamilySpecificReferenceField,global::Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataProviderForOperationOnSpecificReferenceField,global::Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataProviderForSpecificOperationOnSpecificDataField
            <global::Eldeza.Collaboration.Core.Operations.SetReferenceIdOperation, global::Eldeza.Collaboration.Merge.Data.Operations.SetReferenceIdOperationData, global::Eldeza.ModelsRepository.DataProvider.DataReferenceFieldId>, global::Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataFieldIdProvider
            <global::Eldeza.ModelsRepository.DataProvider.DataReferenceFieldId>
    {
        /// <summary>
        /// Source of FieldId. Like every __item field, it holds the same wrapped object cast to one
        /// interface.
        /// </summary>
        private readonly global::Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataFieldIdProvider<Eldeza.ModelsRepository.DataProvider.DataReferenceFieldId> __item0;
        private readonly global::Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Family.Custom.IConcurrentDataProviderForOperationOnCustomFamilySpecificReferenceField __item1;
        private readonly global::Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataProviderForOperationOnSpecificReferenceField __item2;
        /// <summary>
        /// Source of GetData, closed over the same operation, data and field-id types as the method
        /// it serves.
        /// </summary>
        private readonly global::Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataProviderForSpecificOperationOnSpecificDataField<Eldeza.Collaboration.Core.Operations.SetReferenceIdOperation, Eldeza.Collaboration.Merge.Data.Operations.SetReferenceIdOperationData, Eldeza.ModelsRepository.DataProvider.DataReferenceFieldId> __item3;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;
        /// <summary>
        /// All four casts run in the constructor, so a wrapped object lacking any of the four
        /// interfaces fails with InvalidCastException here rather than on a later call.
        /// </summary>
        internal CallLoggerForConcurrentReferenceToCustomFamilyDescriptionOperationDataProvider(object __value,global::Prisarix.Common.Logging.ILogger logger)
        {
            // Checked first because casting null succeeds and would leave every field null until
            // the first call.
            Guard.ThrowIf.Argument.IsNull(__value, "__value");
            Guard.ThrowIf.Argument.IsNull(logger, "logger");

            _logger = logger;
            __item0 = (global::Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataFieldIdProvider<Eldeza.ModelsRepository.DataProvider.DataReferenceFieldId>)__value;
            __item1 = (global::Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Family.Custom.IConcurrentDataProviderForOperationOnCustomFamilySpecificReferenceField)__value;
            __item2 = (global::Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataProviderForOperationOnSpecificReferenceField)__value;
            __item3 = (global::Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataProviderForSpecificOperationOnSpecificDataField<Eldeza.Collaboration.Core.Operations.SetReferenceIdOperation, Eldeza.Collaboration.Merge.Data.Operations.SetReferenceIdOperationData, Eldeza.ModelsRepository.DataProvider.DataReferenceFieldId>)__value;
        }

        public Eldeza.Collaboration.Merge.Data.Operations.SetReferenceIdOperationData GetData(global::Eldeza.Collaboration.Core.Operations.SetReferenceIdOperation operation,global::Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess)
        {
            // The logged name is the wrapped provider's, not this proxy's, so log readers see the
            // wrapped class's GetData.
            const string __methodName = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Family.Custom.ConcurrentReferenceToCustomFamilyDescriptionOperationDataProvider.GetData";
            var __arguments = new StringBuilder();
            // Interpolating the operation calls its ToString, so the log shows whatever that
            // type's formatting produces; a null argument appears as empty text.
            __arguments.Append($"Eldeza.Collaboration.Core.Operations.SetReferenceIdOperation operation = {operation} ");
            __arguments.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
            _logger.Debug("{MethodName} is called {Arguments}",__methodName,__arguments.ToString());
            var __stopWatch = Stopwatch.StartNew();
            try
            {
                // Timing brackets only this forwarded call, so argument formatting and logging are
                // excluded from the elapsed milliseconds.
                var __result = __item3.GetData(operation,readAccess);
                __stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",__methodName, __result,__stopWatch.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception e)
            {
                // The bare throw below keeps the original stack trace. Elapsed time is not
                // reported on this path.
                _logger.Warning("{MethodName} throws {@Exception}",__methodName, e);
                throw;
            }
        }
        /// <summary>
        /// Each read is forwarded and logged. The proxy stores no copy of the id, so repeated reads
        /// each produce their own pair of log entries.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataProvider.DataReferenceFieldId FieldId
        {
            get
            {
                // With no arguments, the call entry carries an empty Arguments value.
                const string __methodName = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Family.Custom.ConcurrentReferenceToCustomFamilyDescriptionOperationDataProvider.get_FieldId";
                var __arguments = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}",__methodName,__arguments.ToString());
                var __stopWatch = Stopwatch.StartNew();
                try
                {
                    var __result = __item0.FieldId;
                    __stopWatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",__methodName, __result,__stopWatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (global::System.Exception e)
                {
                    _logger.Warning("{MethodName} throws {@Exception}",__methodName, e);
                    throw;
                }
            }
        }
    }
}
