/*
 * Wraps one object that serves the product name set-value data and logs each call to its two
 * members. The constructor casts that object to four interfaces. GetData forwards to the
 * SetValueOperation view, and FieldId forwards to the field-id view. Every call is logged at Debug
 * on entry, timed around the forwarded call alone, and logged again with its result and elapsed
 * milliseconds. An exception is logged as a Warning and rethrown unchanged. The wrapped object and
 * the logger are fixed at construction and are the only state.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Product
{
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these wrappers, so stepping through a call
    /// does not stop in this class's code.
    /// </summary>
    [Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    internal sealed class CallLoggerForConcurrentSetProductNameDataProvider : IConcurrentDataProviderForOperationOnProductSpecificValueField, Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataProviderForOperationOnSpecificValueField
    {
        /// <summary>
        /// Same object as the other item fields, seen as its field-id provider; FieldId reads from
        /// here.
        /// </summary>
        private readonly Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataFieldIdProvider<Eldeza.ModelsRepository.DataProvider.DataValueFieldId> __item0;
        private readonly Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Product.IConcurrentDataProviderForOperationOnProductSpecificValueField __item1;
        private readonly Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataProviderForOperationOnSpecificValueField __item2;
        /// <summary>
        /// Same object seen as the SetValueOperation provider; GetData forwards here.
        /// </summary>
        private readonly Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataProviderForSpecificOperationOnSpecificDataField<Eldeza.Collaboration.Core.Operations.SetValueOperation, Eldeza.Collaboration.Merge.Data.Operations.SetValueOperationData, Eldeza.ModelsRepository.DataProvider.DataValueFieldId> __item3;
        private readonly Prisarix.Common.Logging.ILogger _logger;
        
        internal CallLoggerForConcurrentSetProductNameDataProvider(
            object __value,
            Prisarix.Common.Logging.ILogger logger)
        {
            // Both arguments are checked first, because a null would pass the casts below and fail
            // only later, on the first forwarded call.
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, "__value");
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, "logger");
            _logger = logger;
            // The object must implement every one of the four interfaces; a missing one makes its
            // cast throw InvalidCastException and stops construction.
            this.__item0 = (Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataFieldIdProvider<Eldeza.ModelsRepository.DataProvider.DataValueFieldId>)__value;
            this.__item1 = (Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Product.IConcurrentDataProviderForOperationOnProductSpecificValueField)__value;
            this.__item2 = (Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataProviderForOperationOnSpecificValueField)__value;
            this.__item3 = (Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataProviderForSpecificOperationOnSpecificDataField<Eldeza.Collaboration.Core.Operations.SetValueOperation, Eldeza.Collaboration.Merge.Data.Operations.SetValueOperationData, Eldeza.ModelsRepository.DataProvider.DataValueFieldId>)__value;
        }

        #region Operation interceptors

        public Eldeza.Collaboration.Merge.Data.Operations.SetValueOperationData GetData(Eldeza.Collaboration.Core.Operations.SetValueOperation operation, Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess)
        {
            // The logged name omits the CallLoggerFor prefix, so entries name
            // ConcurrentSetProductNameDataProvider.GetData.
            string __methodName = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Product.ConcurrentSetProductNameDataProvider.GetData";
            System.Text.StringBuilder __logBuilder = new System.Text.StringBuilder();
            // Each argument's ToString result is captured, with a null rendered as empty text. The
            // string is assembled even when Debug output is off.
            __logBuilder.Append($"Eldeza.Collaboration.Core.Operations.SetValueOperation operation = {operation} ");
            __logBuilder.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __logBuilder.ToString());
            // Timing begins after the entry message, so logging cost is not counted.
            var __stopWatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                Eldeza.Collaboration.Merge.Data.Operations.SetValueOperationData __returnValue = this.__item3.GetData(operation, readAccess);
                __stopWatch.Stop();
                // Elapsed time is in whole milliseconds, so sub-millisecond calls report 0.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopWatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (System.Exception __e)
            {
                // The failure path logs no elapsed time, and throw; keeps the original exception
                // and stack trace for the caller.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __e);
                throw;
            }
        }

        #endregion

        #region Property interceptors

        public Eldeza.ModelsRepository.DataProvider.DataValueFieldId FieldId
        {
            get
            {
                // Logged as get_FieldId; with no parameters the builder is never appended to, so
                // Arguments is empty text.
                string __methodName = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Product.ConcurrentSetProductNameDataProvider.get_FieldId";
                System.Text.StringBuilder __logBuilder = new System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __logBuilder.ToString());
                var __stopWatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Each access goes to the wrapped object; the value is not cached.
                    Eldeza.ModelsRepository.DataProvider.DataValueFieldId __returnValue = this.__item0.FieldId;
                    __stopWatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopWatch.ElapsedMilliseconds);
                    return __returnValue;
                }
                catch (System.Exception __e)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __e);
                    throw;
                }
            }
        }
        #endregion
    }
}
