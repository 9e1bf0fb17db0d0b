/*
 * Logs and times each call made through one value-field data provider, covering its GetData method
 * for SetValueOperation and its FieldId getter. The constructor casts one wrapped object to four
 * interfaces. GetData goes through the field-level operation interface and FieldId through the
 * field-id provider interface. Each call writes a Debug entry with its arguments, runs the wrapped
 * member under a stopwatch, writes a second Debug entry with the result and milliseconds, and
 * returns that result. An exception is written as a Warning and rethrown.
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
    /// Closed over SetValueOperation, SetValueOperationData and DataValueFieldId, so this proxy
    /// handles only value-field set operations and reports a value field id.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentSetPropertiesOrderDataProvider 
        : IConcurrentDataProviderForOperationOnCustomFamilySpecificValueField,global::Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataProviderForOperationOnSpecificValueField,global::Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataProviderForSpecificOperationOnSpecificDataField
            <global::Eldeza.Collaboration.Core.Operations.SetValueOperation, global::Eldeza.Collaboration.Merge.Data.Operations.SetValueOperationData, global::Eldeza.ModelsRepository.DataProvider.DataValueFieldId>, global::Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataFieldIdProvider
            <global::Eldeza.ModelsRepository.DataProvider.DataValueFieldId>
    {
        /// <summary>
        /// Serves FieldId by holding the wrapped object under the field-id provider interface.
        /// </summary>
        private readonly global::Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataFieldIdProvider<Eldeza.ModelsRepository.DataProvider.DataValueFieldId> __item0;
        private readonly global::Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Family.Custom.IConcurrentDataProviderForOperationOnCustomFamilySpecificValueField __item1;
        private readonly global::Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataProviderForOperationOnSpecificValueField __item2;
        /// <summary>
        /// Serves GetData. Its closed generic type must match the GetData signature exactly for the
        /// forwarding call to compile.
        /// </summary>
        private readonly global::Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataProviderForSpecificOperationOnSpecificDataField<Eldeza.Collaboration.Core.Operations.SetValueOperation, Eldeza.Collaboration.Merge.Data.Operations.SetValueOperationData, Eldeza.ModelsRepository.DataProvider.DataValueFieldId> __item3;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;
        /// <summary>
        /// The wrapped object arrives as object and must implement all four interfaces; an explicit
        /// cast to one it lacks throws InvalidCastException during construction.
        /// </summary>
        internal CallLoggerForConcurrentSetPropertiesOrderDataProvider(object __value,global::Prisarix.Common.Logging.ILogger logger)
        {
            // The null checks run before the casts, since a null reference casts without error and
            // would only fail at the first forwarded call.
            Guard.ThrowIf.Argument.IsNull(__value, "__value");
            Guard.ThrowIf.Argument.IsNull(logger, "logger");

            _logger = logger;
            __item0 = (global::Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataFieldIdProvider<Eldeza.ModelsRepository.DataProvider.DataValueFieldId>)__value;
            __item1 = (global::Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Family.Custom.IConcurrentDataProviderForOperationOnCustomFamilySpecificValueField)__value;
            __item2 = (global::Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataProviderForOperationOnSpecificValueField)__value;
            __item3 = (global::Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataProviderForSpecificOperationOnSpecificDataField<Eldeza.Collaboration.Core.Operations.SetValueOperation, Eldeza.Collaboration.Merge.Data.Operations.SetValueOperationData, Eldeza.ModelsRepository.DataProvider.DataValueFieldId>)__value;
        }

        public Eldeza.Collaboration.Merge.Data.Operations.SetValueOperationData GetData(global::Eldeza.Collaboration.Core.Operations.SetValueOperation operation,global::Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess)
        {
            // The logged name belongs to the wrapped provider, so entries from this proxy appear
            // under that class's GetData.
            const string __methodName = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Family.Custom.ConcurrentSetPropertiesOrderDataProvider.GetData";
            var __arguments = new StringBuilder();
            // Interpolating the operation calls its ToString, so what the log shows depends on
            // that type's own formatting; a null argument appears as empty text.
            __arguments.Append($"Eldeza.Collaboration.Core.Operations.SetValueOperation operation = {operation} ");
            __arguments.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
            _logger.Debug("{MethodName} is called {Arguments}",__methodName,__arguments.ToString());
            var __stopWatch = Stopwatch.StartNew();
            try
            {
                // The stopwatch measures only this forwarded call. Elapsed milliseconds are
                // truncated, so a call taking 0.4 ms logs as 0.
                var __result = __item3.GetData(operation,readAccess);
                __stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",__methodName, __result,__stopWatch.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception e)
            {
                // The Warning entry omits elapsed time, and the bare throw below rethrows the same
                // exception with its original stack trace.
                _logger.Warning("{MethodName} throws {@Exception}",__methodName, e);
                throw;
            }
        }
        /// <summary>
        /// No caching: every read reaches __item0 and writes its own call and return entries.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataProvider.DataValueFieldId FieldId
        {
            get
            {
                const string __methodName = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Family.Custom.ConcurrentSetPropertiesOrderDataProvider.get_FieldId";
                var __arguments = new StringBuilder();
                // The getter has no parameters, so the logged Arguments text is empty.
                _logger.Debug("{MethodName} is called {Arguments}",__methodName,__arguments.ToString());
                var __stopWatch = Stopwatch.StartNew();
                try
                {
                    // The id is returned exactly as the wrapped provider gives it, after being
                    // logged as ReturnValue.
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
