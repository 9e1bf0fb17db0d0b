/*
 * Wraps one object that supplies data for several kinds of merge operation on a product data type.
 * It forwards each GetData overload and the HandledDataTypes property to that object unchanged,
 * and writes timing and outcome entries to a logger. The constructor receives the wrapped object
 * as a plain object and keeps one typed reference per implemented interface, so each member calls
 * through the field whose interface matches its own signature. Every member follows the same path:
 * log the call and its arguments at Debug, start a stopwatch, call the wrapped member, then log
 * the result and elapsed milliseconds at Debug. If the wrapped member throws, the member instead
 * logs the exception at Warning and rethrows it. The wrapper holds no state beyond the logger and
 * those references, so callers get exactly what the wrapped object returned or threw.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Product;

/// <summary>
/// Each implemented interface adds one GetData overload keyed by the operation type. The static
/// type of the operation argument at the call site picks the overload, and so picks which typed
/// field the call is routed through.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
sealed class CallLoggerForConcurrentProductOperationsDataProvider : IConcurrentDataProviderForSpecificOperationOnSpecificDataType<NewModelOperation, NewModelOperationData>,
    IConcurrentDataProviderForOperationsOnSpecificDataType,
    IConcurrentDataProviderForSpecificOperationOnSpecificDataType<SetRootObjectInModelOperation, SetRootObjectInModelOperationData>,
    IConcurrentDataProviderForSpecificOperationOnSpecificDataType<NewInstanceOperation, NewInstanceOperationData>,
    IConcurrentDataProviderForSpecificOperationOnSpecificDataType<SetValueOperation, SetValueOperationData>,
    IConcurrentDataProviderForSpecificOperationOnSpecificDataType<AddReferenceIdToCollectionOperation, AddReferenceIdToCollectionOperationData>,
    IConcurrentDataProviderForSpecificOperationOnSpecificDataType<RemoveReferenceIdFromCollectionOperation, RemoveReferenceIdFromCollectionOperationData>
{
    readonly ILogger _logger;
    /// <summary>
    /// All seven typed fields are set from the one object passed to the constructor. They let each
    /// member call the wrapped implementation through the exact interface it forwards, with no cast
    /// per call.
    /// </summary>
    readonly IConcurrentDataProviderForOperationsOnSpecificDataType __item0;
    readonly IConcurrentDataProviderForSpecificOperationOnSpecificDataType<AddReferenceIdToCollectionOperation, AddReferenceIdToCollectionOperationData> __item1;
    readonly IConcurrentDataProviderForSpecificOperationOnSpecificDataType<NewInstanceOperation, NewInstanceOperationData> __item2;
    readonly IConcurrentDataProviderForSpecificOperationOnSpecificDataType<NewModelOperation, NewModelOperationData> __item3;
    readonly IConcurrentDataProviderForSpecificOperationOnSpecificDataType<RemoveReferenceIdFromCollectionOperation, RemoveReferenceIdFromCollectionOperationData> __item4;
    readonly IConcurrentDataProviderForSpecificOperationOnSpecificDataType<SetRootObjectInModelOperation, SetRootObjectInModelOperationData> __item5;
    readonly IConcurrentDataProviderForSpecificOperationOnSpecificDataType<SetValueOperation, SetValueOperationData> __item6;
    /// <summary>
    /// The object arrives untyped and is cast once per interface. If it lacks any of the seven
    /// interfaces, the matching cast throws InvalidCastException and construction fails, so the
    /// wrapped type must implement the full set.
    /// </summary>
    internal CallLoggerForConcurrentProductOperationsDataProvider(object __value, ILogger logger)
    {
        // Both arguments go through the Guard checks before any field is assigned.
        Guard.ThrowIf.Argument.IsNull<object>(__value, "__value");
        Guard.ThrowIf.Argument.IsNull<ILogger>(logger, "logger");
        _logger = logger;
        // The casts run in field order, not in the order the interfaces are listed on the class.
        // The first interface missing from the object decides which cast fails.
        __item0 = (IConcurrentDataProviderForOperationsOnSpecificDataType)__value;
        __item1 = (IConcurrentDataProviderForSpecificOperationOnSpecificDataType<AddReferenceIdToCollectionOperation, AddReferenceIdToCollectionOperationData>)__value;
        __item2 = (IConcurrentDataProviderForSpecificOperationOnSpecificDataType<NewInstanceOperation, NewInstanceOperationData>)__value;
        __item3 = (IConcurrentDataProviderForSpecificOperationOnSpecificDataType<NewModelOperation, NewModelOperationData>)__value;
        __item4 = (IConcurrentDataProviderForSpecificOperationOnSpecificDataType<RemoveReferenceIdFromCollectionOperation, RemoveReferenceIdFromCollectionOperationData>)__value;
        __item5 = (IConcurrentDataProviderForSpecificOperationOnSpecificDataType<SetRootObjectInModelOperation, SetRootObjectInModelOperationData>)__value;
        __item6 = (IConcurrentDataProviderForSpecificOperationOnSpecificDataType<SetValueOperation, SetValueOperationData>)__value;
    }
    public AddReferenceIdToCollectionOperationData GetData(AddReferenceIdToCollectionOperation operation, IMergeRepositoryReadAccess readAccess)
    {
        // The logged name is this literal string, and every GetData overload here logs the same
        // one. In the log, the overloads can be told apart only by the parameter type written into
        // the argument text below.
        string methodName = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Product.ConcurrentProductOperationsDataProvider.GetData";
        var methodArguments = new StringBuilder();
        // Interpolation calls ToString on the operation and on the read access, so the log shows
        // whatever those types print. A null argument becomes an empty value after the '=' rather
        // than an exception. This text is built on every call, before the Debug call is made.
        methodArguments.Append($"Eldeza.Collaboration.Core.Operations.AddReferenceIdToCollectionOperation operation = {operation} ");
        methodArguments.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, methodArguments.ToString());
        // Timing starts after the call entry is logged, so the reported milliseconds cover only
        // the wrapped GetData call, not argument formatting or logging.
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            var retVal = __item1.GetData(operation, readAccess);
            // Stopping the stopwatch before the return entry keeps result logging out of the
            // measurement. For example, a wrapped call that takes 12 ms is logged as 12, however
            // long formatting retVal then takes.
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, retVal, stopwatch.ElapsedMilliseconds);
            return retVal;
        }
        catch(Exception exception)
        {
            // On failure no elapsed time is logged, only the method name and the exception, and at
            // Warning rather than Debug.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            // A bare throw rethrows the same exception object with its original stack trace, so
            // callers see exactly what the wrapped provider threw.
            throw;
        }
    }
    public NewInstanceOperationData GetData(NewInstanceOperation operation, IMergeRepositoryReadAccess readAccess)
    {
        string methodName = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Product.ConcurrentProductOperationsDataProvider.GetData";
        var methodArguments = new StringBuilder();
        methodArguments.Append($"Eldeza.Collaboration.Core.Operations.NewInstanceOperation operation = {operation} ");
        methodArguments.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, methodArguments.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            // This follows the same sequence as the AddReferenceIdToCollectionOperation overload,
            // routed through the NewInstanceOperation field.
            var retVal = __item2.GetData(operation, readAccess);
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
    public NewModelOperationData GetData(NewModelOperation operation, IMergeRepositoryReadAccess readAccess)
    {
        string methodName = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Product.ConcurrentProductOperationsDataProvider.GetData";
        var methodArguments = new StringBuilder();
        methodArguments.Append($"Eldeza.Collaboration.Core.Operations.NewModelOperation operation = {operation} ");
        methodArguments.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, methodArguments.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            // The call is routed through the NewModelOperation field, and its return value is
            // passed back unchanged after logging.
            var retVal = __item3.GetData(operation, readAccess);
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
    public RemoveReferenceIdFromCollectionOperationData GetData(RemoveReferenceIdFromCollectionOperation operation, IMergeRepositoryReadAccess readAccess)
    {
        string methodName = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Product.ConcurrentProductOperationsDataProvider.GetData";
        var methodArguments = new StringBuilder();
        methodArguments.Append($"Eldeza.Collaboration.Core.Operations.RemoveReferenceIdFromCollectionOperation operation = {operation} ");
        methodArguments.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, methodArguments.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            // The call is routed through the RemoveReferenceIdFromCollectionOperation field. An
            // exception from it is logged and rethrown as in the other overloads.
            var retVal = __item4.GetData(operation, readAccess);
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
    public SetRootObjectInModelOperationData GetData(SetRootObjectInModelOperation operation, IMergeRepositoryReadAccess readAccess)
    {
        string methodName = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Product.ConcurrentProductOperationsDataProvider.GetData";
        var methodArguments = new StringBuilder();
        methodArguments.Append($"Eldeza.Collaboration.Core.Operations.SetRootObjectInModelOperation operation = {operation} ");
        methodArguments.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, methodArguments.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            // The SetRootObjectInModelOperation call goes through its own typed field and returns
            // that field's result as received.
            var retVal = __item5.GetData(operation, readAccess);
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
    public SetValueOperationData GetData(SetValueOperation operation, IMergeRepositoryReadAccess readAccess)
    {
        string methodName = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Product.ConcurrentProductOperationsDataProvider.GetData";
        var methodArguments = new StringBuilder();
        methodArguments.Append($"Eldeza.Collaboration.Core.Operations.SetValueOperation operation = {operation} ");
        methodArguments.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, methodArguments.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            // The SetValueOperation call goes through the last typed field. Its result is logged
            // and returned without change.
            var retVal = __item6.GetData(operation, readAccess);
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
    /// <summary>
    /// This forwards to the wrapped object's HandledDataTypes on every read, with no caching. The
    /// wrapper returns the same list reference it received.
    /// </summary>
    public IReadOnlyList<DataTypeId> HandledDataTypes
    {
        get
        {
            string methodName = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Product.ConcurrentProductOperationsDataProvider.get_HandledDataTypes";
            var methodArguments = new StringBuilder();
            // A getter takes no arguments, so the Arguments value logged here is always an empty
            // string.
            _logger.Debug("{MethodName} is called {Arguments}", methodName, methodArguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                var retVal = __item0.HandledDataTypes;
                stopwatch.Stop();
                // The list is handed to the logger as a value, and how it is rendered is up to the
                // logger.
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
}
