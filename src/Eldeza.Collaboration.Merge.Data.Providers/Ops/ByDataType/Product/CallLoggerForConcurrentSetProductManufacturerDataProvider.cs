/*
 * Wraps one object that serves the product manufacturer set-value data and logs each call to its
 * two members. The constructor casts that single object to four interfaces and keeps each view.
 * GetData forwards to the SetValueOperation view, and the FieldId getter forwards to the field-id
 * view. Each member logs its entry at Debug, times only the forwarded call, and logs the result
 * with the elapsed milliseconds. On an exception it logs a Warning and rethrows the same
 * exception. The only state kept is the wrapped object and the logger, both set once in the
 * constructor.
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
    /// DebuggerStepThrough tells the debugger to step over this class's code, so stepping through a
    /// call does not stop inside these logging wrappers.
    /// </summary>
    [Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    internal sealed class CallLoggerForConcurrentSetProductManufacturerDataProvider : IConcurrentDataProviderForOperationOnProductSpecificValueField, Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataProviderForOperationOnSpecificValueField
    {
        /// <summary>
        /// All four item fields hold the same object passed to the constructor, each typed as a
        /// different interface it must implement; this view supplies FieldId.
        /// </summary>
        private readonly Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataFieldIdProvider<Eldeza.ModelsRepository.DataProvider.DataValueFieldId> __item0;
        private readonly Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Product.IConcurrentDataProviderForOperationOnProductSpecificValueField __item1;
        private readonly Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataProviderForOperationOnSpecificValueField __item2;
        /// <summary>
        /// The SetValueOperation view, which is the one GetData forwards to.
        /// </summary>
        private readonly Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataProviderForSpecificOperationOnSpecificDataField<Eldeza.Collaboration.Core.Operations.SetValueOperation, Eldeza.Collaboration.Merge.Data.Operations.SetValueOperationData, Eldeza.ModelsRepository.DataProvider.DataValueFieldId> __item3;
        private readonly Prisarix.Common.Logging.ILogger _logger;
        
        internal CallLoggerForConcurrentSetProductManufacturerDataProvider(
            object __value,
            Prisarix.Common.Logging.ILogger logger)
        {
            // Casting a null to an interface succeeds, so without these checks a null would pass
            // construction and fail only on the first forwarded call.
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, "__value");
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, "logger");
            _logger = logger;
            // Each cast throws InvalidCastException if the object lacks that interface, so the
            // object must implement all four or construction fails at the first missing one.
            this.__item0 = (Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataFieldIdProvider<Eldeza.ModelsRepository.DataProvider.DataValueFieldId>)__value;
            this.__item1 = (Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Product.IConcurrentDataProviderForOperationOnProductSpecificValueField)__value;
            this.__item2 = (Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataProviderForOperationOnSpecificValueField)__value;
            this.__item3 = (Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataProviderForSpecificOperationOnSpecificDataField<Eldeza.Collaboration.Core.Operations.SetValueOperation, Eldeza.Collaboration.Merge.Data.Operations.SetValueOperationData, Eldeza.ModelsRepository.DataProvider.DataValueFieldId>)__value;
        }

        #region Operation interceptors

        public Eldeza.Collaboration.Merge.Data.Operations.SetValueOperationData GetData(Eldeza.Collaboration.Core.Operations.SetValueOperation operation, Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess)
        {
            // The logged name leaves out the CallLoggerFor prefix, so entries read as calls on
            // ConcurrentSetProductManufacturerDataProvider.GetData.
            string __methodName = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Product.ConcurrentSetProductManufacturerDataProvider.GetData";
            System.Text.StringBuilder __logBuilder = new System.Text.StringBuilder();
            // Interpolation calls ToString on each argument and renders a null as empty text. This
            // text is built before the Debug call, whatever the log level.
            __logBuilder.Append($"Eldeza.Collaboration.Core.Operations.SetValueOperation operation = {operation} ");
            __logBuilder.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __logBuilder.ToString());
            // Started after the entry log, so the timing covers only the forwarded call.
            var __stopWatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                Eldeza.Collaboration.Merge.Data.Operations.SetValueOperationData __returnValue = this.__item3.GetData(operation, readAccess);
                __stopWatch.Stop();
                // ElapsedMilliseconds is truncated to whole milliseconds, so a call shorter than 1
                // ms logs 0.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopWatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (System.Exception __e)
            {
                // On failure no elapsed time is logged, and throw; rethrows the original exception
                // with its stack trace intact.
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
                // Same pattern as GetData, under the name get_FieldId; the getter has no
                // parameters, so the builder stays empty and Arguments logs as empty text.
                string __methodName = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Product.ConcurrentSetProductManufacturerDataProvider.get_FieldId";
                System.Text.StringBuilder __logBuilder = new System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __logBuilder.ToString());
                var __stopWatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Read from the wrapped object on every access; nothing is cached here.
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
