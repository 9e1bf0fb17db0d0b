/*
 * Forwards the FieldId getter and SetValueOperation GetData of a wrapped product value-field
 * provider to that object. Each call is recorded at Debug with its arguments, result and elapsed
 * milliseconds, or at Warning with the exception before the exception is rethrown. The constructor
 * casts the single supplied object to four interfaces and stores each view. Each member reads from
 * the field whose interface declares the member it forwards.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Product;

[DebuggerStepThrough]
[InterceptorProxyClass]
sealed class CallLoggerForConcurrentSetProductCodeDataProvider : IConcurrentDataProviderForOperationOnProductSpecificValueField,
    IConcurrentDataProviderForOperationOnSpecificValueField,
    IConcurrentDataProviderForSpecificOperationOnSpecificDataField<SetValueOperation, SetValueOperationData, DataValueFieldId>,
    IConcurrentDataFieldIdProvider<DataValueFieldId>
{
    readonly ILogger _logger;
    readonly IConcurrentDataFieldIdProvider<DataValueFieldId> __item0;
    readonly IConcurrentDataProviderForOperationOnProductSpecificValueField __item1;
    readonly IConcurrentDataProviderForOperationOnSpecificValueField __item2;
    readonly IConcurrentDataProviderForSpecificOperationOnSpecificDataField<SetValueOperation, SetValueOperationData, DataValueFieldId> __item3;
    /// <summary>
    /// The wrapped object must implement all four interfaces. A missing one makes its cast throw
    /// InvalidCastException here, before any member can be called.
    /// </summary>
    internal CallLoggerForConcurrentSetProductCodeDataProvider(object __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull<object>(__value, "__value");
        Guard.ThrowIf.Argument.IsNull<ILogger>(logger, "logger");
        _logger = logger;
        __item0 = (IConcurrentDataFieldIdProvider<DataValueFieldId>)__value;
        __item1 = (IConcurrentDataProviderForOperationOnProductSpecificValueField)__value;
        __item2 = (IConcurrentDataProviderForOperationOnSpecificValueField)__value;
        __item3 = (IConcurrentDataProviderForSpecificOperationOnSpecificDataField<SetValueOperation, SetValueOperationData, DataValueFieldId>)__value;
    }
    public DataValueFieldId FieldId
    {
        get
        {
            // The logged name is a fixed string ending in get_FieldId. The argument text stays
            // empty because a getter takes none.
            string methodName = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Product.ConcurrentSetProductCodeDataProvider.get_FieldId";
            var methodArguments = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, methodArguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                // The field id is read from the wrapped object on every access and nothing is
                // cached. Each FieldId read therefore produces its own pair of log entries.
                var retVal = __item0.FieldId;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, retVal, stopwatch.ElapsedMilliseconds);
                return retVal;
            }
            catch(Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
    public SetValueOperationData GetData(SetValueOperation operation, IMergeRepositoryReadAccess readAccess)
    {
        string methodName = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Product.ConcurrentSetProductCodeDataProvider.GetData";
        var methodArguments = new StringBuilder();
        // The operation and the read access are turned into text through ToString, and a null
        // shows as nothing after the '='.
        methodArguments.Append($"Eldeza.Collaboration.Core.Operations.SetValueOperation operation = {operation} ");
        methodArguments.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, methodArguments.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            // Only this inner call is timed, because the stopwatch starts after the call entry is
            // logged and stops before the result entry.
            var retVal = __item3.GetData(operation, readAccess);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, retVal, stopwatch.ElapsedMilliseconds);
            return retVal;
        }
        catch(Exception exception)
        {
            // On failure the exception is logged at Warning without any timing, and the bare throw
            // rethrows it unchanged.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
}
