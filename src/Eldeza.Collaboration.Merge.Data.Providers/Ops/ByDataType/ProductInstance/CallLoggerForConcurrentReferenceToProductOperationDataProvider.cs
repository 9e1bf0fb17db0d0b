/*
 * Wraps the provider for set-reference-id operations on a product instance's reference field and
 * logs each call. The same object is cast to four interfaces at construction. GetData forwards to
 * the operation-data interface, and FieldId forwards to the field id interface. Each writes a
 * Debug entry before and after the call, carrying the arguments, the return value and the elapsed
 * milliseconds. A failing call produces a Warning and a rethrow.
 */
#nullable enable

using System;
using System.Diagnostics;
using System.Text;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.ProductInstance;
using Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.ProductInstance;

[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClassAttribute]
internal sealed class CallLoggerForConcurrentReferenceToProductOperationDataProvider :
    IConcurrentDataProviderForOperationOnProductInstanceSpecificReferenceField,
    IConcurrentDataProviderForOperationOnSpecificReferenceField,
    IConcurrentDataProviderForSpecificOperationOnSpecificDataField<SetReferenceIdOperation, SetReferenceIdOperationData, DataReferenceFieldId>,
    IConcurrentDataFieldIdProvider<DataReferenceFieldId>
{
    /// <summary>
    /// All four fields hold the same object viewed through different interfaces. The constructor's
    /// casts fail with InvalidCastException if the object lacks any of them.
    /// </summary>
    private readonly IConcurrentDataFieldIdProvider<DataReferenceFieldId> __item0;
    private readonly IConcurrentDataProviderForOperationOnProductInstanceSpecificReferenceField __item1;
    private readonly IConcurrentDataProviderForOperationOnSpecificReferenceField __item2;
    private readonly IConcurrentDataProviderForSpecificOperationOnSpecificDataField<SetReferenceIdOperation, SetReferenceIdOperationData, DataReferenceFieldId> __item3;
    private readonly ILogger _logger;
    
    internal CallLoggerForConcurrentReferenceToProductOperationDataProvider(object __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = (IConcurrentDataFieldIdProvider<DataReferenceFieldId>)__value;
        __item1 = (IConcurrentDataProviderForOperationOnProductInstanceSpecificReferenceField)__value;
        __item2 = (IConcurrentDataProviderForOperationOnSpecificReferenceField)__value;
        __item3 = (IConcurrentDataProviderForSpecificOperationOnSpecificDataField<SetReferenceIdOperation, SetReferenceIdOperationData, DataReferenceFieldId>)__value;
    }
    public SetReferenceIdOperationData GetData(SetReferenceIdOperation operation, IMergeRepositoryReadAccess readAccess)
    {
        // Named after the wrapped provider, not this wrapper, so log entries group with that
        // class.
        var __methodName = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.ProductInstance.ConcurrentReferenceToProductOperationDataProvider.GetData";
        var __sb = new StringBuilder();
        __sb.Append($"Eldeza.Collaboration.Core.Operations.SetReferenceIdOperation operation = {operation} ");
        __sb.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
        var __sw = Stopwatch.StartNew();
        try
        {var __retVal = __item3.GetData(operation, readAccess);
            __sw.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __retVal, __sw.ElapsedMilliseconds);
            return __retVal;
        }
        catch (Exception __ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
            throw;
        }
    }
    /// <summary>
    /// Every read of FieldId is also logged and timed, so code that reads it repeatedly produces
    /// one pair of Debug entries per read.
    /// </summary>
    public DataReferenceFieldId FieldId
    {
        get
        {
            var __methodName = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.ProductInstance.ConcurrentReferenceToProductOperationDataProvider.get_FieldId";
            var __sb = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
            var __sw = Stopwatch.StartNew();
            try
            {var __retVal = __item0.FieldId;
                __sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __retVal, __sw.ElapsedMilliseconds);
                return __retVal;
            }
            catch (Exception __ex)
            {
                // The exception is logged as a Warning, not an Error. It is then rethrown with its
                // original stack trace, so handling stays with the caller.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }
    }
}
