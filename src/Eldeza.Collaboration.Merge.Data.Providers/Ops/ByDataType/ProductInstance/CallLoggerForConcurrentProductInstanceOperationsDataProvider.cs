/*
 * Wraps a product-instance operations data provider and logs every call made through its three
 * interfaces. Each member first writes a Debug entry with the wrapped class's method name and the
 * argument values. It then times the forwarded call with a Stopwatch and logs the return value and
 * elapsed milliseconds. An exception is logged as a Warning and rethrown unchanged. The wrapped
 * object arrives as a plain object and is cast once per interface at construction.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.ProductInstance;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.ProductInstance;

/// <summary>
/// DebuggerStepThrough makes the debugger step over these members, so stepping in lands in the
/// wrapped provider instead.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClassAttribute]
internal sealed class CallLoggerForConcurrentProductInstanceOperationsDataProvider :
    IConcurrentDataProviderForSpecificOperationOnSpecificDataType<NewInstanceOperation, NewInstanceOperationData>,
    IConcurrentDataProviderForOperationsOnSpecificDataType,
    IConcurrentDataProviderForSpecificOperationOnSpecificDataType<SetReferenceIdOperation, SetReferenceIdOperationData>
{
    private readonly IConcurrentDataProviderForOperationsOnSpecificDataType __item0;
    private readonly IConcurrentDataProviderForSpecificOperationOnSpecificDataType<NewInstanceOperation, NewInstanceOperationData> __item1;
    private readonly IConcurrentDataProviderForSpecificOperationOnSpecificDataType<SetReferenceIdOperation, SetReferenceIdOperationData> __item2;
    private readonly ILogger _logger;
    
    /// <summary>
    /// Every cast must succeed. An object missing any of the three interfaces makes the constructor
    /// throw InvalidCastException, so a wrapper never exists half-bound.
    /// </summary>
    internal CallLoggerForConcurrentProductInstanceOperationsDataProvider(object __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = (IConcurrentDataProviderForOperationsOnSpecificDataType)__value;
        __item1 = (IConcurrentDataProviderForSpecificOperationOnSpecificDataType<NewInstanceOperation, NewInstanceOperationData>)__value;
        __item2 = (IConcurrentDataProviderForSpecificOperationOnSpecificDataType<SetReferenceIdOperation, SetReferenceIdOperationData>)__value;
    }
    public NewInstanceOperationData GetData(NewInstanceOperation operation, IMergeRepositoryReadAccess readAccess)
    {
        // The logged name is the wrapped provider's, so entries read as if that class had logged
        // them. Both GetData overloads share this name and differ only in their argument text.
        var __methodName = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.ProductInstance.ConcurrentProductInstanceOperationsDataProvider.GetData";
        var __sb = new StringBuilder();
        // Arguments are formatted with their ToString output before the call. A null argument
        // prints as empty text and is still passed on unchanged.
        __sb.Append($"Eldeza.Collaboration.Core.Operations.NewInstanceOperation operation = {operation} ");
        __sb.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
        var __sw = Stopwatch.StartNew();
        try
        {var __retVal = __item1.GetData(operation, readAccess);
            __sw.Stop();
            // ElapsedMilliseconds is a whole number, so a call that took 0.7 ms is logged as 0.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __retVal, __sw.ElapsedMilliseconds);
            return __retVal;
        }
        catch (Exception __ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
            // A bare throw keeps the original stack trace, so callers see the wrapped provider's
            // exception as if no wrapper existed.
            throw;
        }
    }
    public SetReferenceIdOperationData GetData(SetReferenceIdOperation operation, IMergeRepositoryReadAccess readAccess)
    {
        var __methodName = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.ProductInstance.ConcurrentProductInstanceOperationsDataProvider.GetData";
        var __sb = new StringBuilder();
        __sb.Append($"Eldeza.Collaboration.Core.Operations.SetReferenceIdOperation operation = {operation} ");
        __sb.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
        var __sw = Stopwatch.StartNew();
        try
        {var __retVal = __item2.GetData(operation, readAccess);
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
    public IReadOnlyList<DataTypeId> HandledDataTypes
    {
        get
        {
            var __methodName = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.ProductInstance.ConcurrentProductInstanceOperationsDataProvider.get_HandledDataTypes";
            var __sb = new StringBuilder();
            // The property takes no arguments, so the Arguments placeholder receives an empty
            // string.
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
            var __sw = Stopwatch.StartNew();
            try
            {var __retVal = __item0.HandledDataTypes;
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
    }
}
