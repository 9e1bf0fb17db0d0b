/*
 * Wraps one object that serves the add and remove operations on the product views reference
 * collection, and logs each call to its three members. The constructor casts that single object to
 * five interfaces. The AddReferenceIdToCollectionOperation overload of GetData forwards to one
 * typed view, the RemoveReferenceIdFromCollectionOperation overload forwards to another, and
 * FieldId forwards to the field-id view. Which overload runs is fixed by the compile-time type of
 * the operation argument. Each member logs its entry at Debug, times only the forwarded call, and
 * logs the result with the elapsed milliseconds. An exception is logged as a Warning and rethrown
 * unchanged.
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
    /// DebuggerStepThrough keeps the debugger from stopping inside these logging wrappers when
    /// stepping through a call.
    /// </summary>
    [Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    internal sealed class CallLoggerForConcurrentViewsCollectionOperationDataProvider : IConcurrentDataProviderForOperationOnProductSpecificReferenceCollectionField, Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataProviderForOperationOnSpecificReferenceCollectionField
    {
        /// <summary>
        /// All five item fields refer to the one object passed to the constructor; this one is its
        /// field-id view for a reference collection field.
        /// </summary>
        private readonly Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataFieldIdProvider<Eldeza.ModelsRepository.DataProvider.DataReferenceCollectionFieldId> __item0;
        private readonly Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Product.IConcurrentDataProviderForOperationOnProductSpecificReferenceCollectionField __item1;
        private readonly Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataProviderForOperationOnSpecificReferenceCollectionField __item2;
        /// <summary>
        /// View used by the add overload of GetData.
        /// </summary>
        private readonly Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataProviderForSpecificOperationOnSpecificDataField<Eldeza.Collaboration.Core.Operations.AddReferenceIdToCollectionOperation, Eldeza.Collaboration.Merge.Data.Operations.AddReferenceIdToCollectionOperationData, Eldeza.ModelsRepository.DataProvider.DataReferenceCollectionFieldId> __item3;
        /// <summary>
        /// View used by the remove overload of GetData.
        /// </summary>
        private readonly Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataProviderForSpecificOperationOnSpecificDataField<Eldeza.Collaboration.Core.Operations.RemoveReferenceIdFromCollectionOperation, Eldeza.Collaboration.Merge.Data.Operations.RemoveReferenceIdFromCollectionOperationData, Eldeza.ModelsRepository.DataProvider.DataReferenceCollectionFieldId> __item4;
        private readonly Prisarix.Common.Logging.ILogger _logger;
        
        internal CallLoggerForConcurrentViewsCollectionOperationDataProvider(
            object __value,
            Prisarix.Common.Logging.ILogger logger)
        {
            // Casting null to an interface does not throw, so these checks are what stop a null
            // from surfacing later as a failure on the first call.
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, "__value");
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, "logger");
            _logger = logger;
            // The object must implement all five interfaces. Each cast throws InvalidCastException
            // on the first interface it lacks, and the object is then never wrapped.
            this.__item0 = (Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataFieldIdProvider<Eldeza.ModelsRepository.DataProvider.DataReferenceCollectionFieldId>)__value;
            this.__item1 = (Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Product.IConcurrentDataProviderForOperationOnProductSpecificReferenceCollectionField)__value;
            this.__item2 = (Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataProviderForOperationOnSpecificReferenceCollectionField)__value;
        // The add and remove views are distinct interface types, so one object can answer both
        // operation kinds through separate GetData methods.
        this.__item3 = (Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataProviderForSpecificOperationOnSpecificDataField<Eldeza.Collaboration.Core.Operations.AddReferenceIdToCollectionOperation, Eldeza.Collaboration.Merge.Data.Operations.AddReferenceIdToCollectionOperationData, Eldeza.ModelsRepository.DataProvider.DataReferenceCollectionFieldId>)__value;
        this.__item4 = (Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataProviderForSpecificOperationOnSpecificDataField<Eldeza.Collaboration.Core.Operations.RemoveReferenceIdFromCollectionOperation, Eldeza.Collaboration.Merge.Data.Operations.RemoveReferenceIdFromCollectionOperationData, Eldeza.ModelsRepository.DataProvider.DataReferenceCollectionFieldId>)__value;
        }

        #region Operation interceptors

        public Eldeza.Collaboration.Merge.Data.Operations.AddReferenceIdToCollectionOperationData GetData(Eldeza.Collaboration.Core.Operations.AddReferenceIdToCollectionOperation operation, Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess)
        {
            // Both overloads log the same method name. Add and remove entries can be told apart
            // only by the parameter type text in Arguments.
            string __methodName = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Product.ConcurrentViewsCollectionOperationDataProvider.GetData";
            System.Text.StringBuilder __logBuilder = new System.Text.StringBuilder();
            // Interpolation uses each argument's ToString and renders a null as empty text. The
            // text is built before the Debug call at every log level.
            __logBuilder.Append($"Eldeza.Collaboration.Core.Operations.AddReferenceIdToCollectionOperation operation = {operation} ");
            __logBuilder.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __logBuilder.ToString());
            // Started after the entry log, so only the forwarded call is timed.
            var __stopWatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Add operations go to the add view and never reach the remove view.
                Eldeza.Collaboration.Merge.Data.Operations.AddReferenceIdToCollectionOperationData __returnValue = this.__item3.GetData(operation, readAccess);
                __stopWatch.Stop();
                // ElapsedMilliseconds truncates, so a call shorter than 1 ms logs 0.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopWatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (System.Exception __e)
            {
                // No elapsed time is logged on failure, and throw; rethrows the original exception
                // with its stack trace.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __e);
                throw;
            }
        }

        public Eldeza.Collaboration.Merge.Data.Operations.RemoveReferenceIdFromCollectionOperationData GetData(Eldeza.Collaboration.Core.Operations.RemoveReferenceIdFromCollectionOperation operation, Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess)
        {
            // Same logged name as the add overload; the remove case shows up only through the
            // RemoveReferenceIdFromCollectionOperation text in Arguments.
            string __methodName = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Product.ConcurrentViewsCollectionOperationDataProvider.GetData";
            System.Text.StringBuilder __logBuilder = new System.Text.StringBuilder();
            __logBuilder.Append($"Eldeza.Collaboration.Core.Operations.RemoveReferenceIdFromCollectionOperation operation = {operation} ");
            __logBuilder.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __logBuilder.ToString());
            var __stopWatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Remove operations go to the remove view.
                Eldeza.Collaboration.Merge.Data.Operations.RemoveReferenceIdFromCollectionOperationData __returnValue = this.__item4.GetData(operation, readAccess);
                __stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopWatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (System.Exception __e)
            {
                // The exception is logged and then rethrown unchanged, so callers see the wrapped
                // provider's exception.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __e);
                throw;
            }
        }

        #endregion

        #region Property interceptors

        public Eldeza.ModelsRepository.DataProvider.DataReferenceCollectionFieldId FieldId
        {
            get
            {
                // Logged as get_FieldId with an empty Arguments value, since the getter takes no
                // parameters.
                string __methodName = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Product.ConcurrentViewsCollectionOperationDataProvider.get_FieldId";
                System.Text.StringBuilder __logBuilder = new System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __logBuilder.ToString());
                var __stopWatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Read through on every access, not cached.
                    Eldeza.ModelsRepository.DataProvider.DataReferenceCollectionFieldId __returnValue = this.__item0.FieldId;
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
