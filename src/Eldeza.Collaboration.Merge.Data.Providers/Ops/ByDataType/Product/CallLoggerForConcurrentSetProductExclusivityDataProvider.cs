/*
 * Adds Debug and Warning logging around a wrapped object that supplies a value-field id and
 * SetValueOperation data. The constructor takes the object untyped and keeps four interface views
 * of it. FieldId reads through one view and GetData calls through another. Each member logs its
 * call, times only the forwarded call, logs the result with milliseconds, and passes it back. A
 * thrown exception is logged and rethrown as is.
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
sealed class CallLoggerForConcurrentSetProductExclusivityDataProvider : IConcurrentDataProviderForOperationOnProductSpecificValueField,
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
    /// Every cast targets the same instance, so the object must implement all four interfaces.
    /// Otherwise the first failing cast throws InvalidCastException and no wrapper is built.
    /// </summary>
    internal CallLoggerForConcurrentSetProductExclusivityDataProvider(object __value, ILogger logger)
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
            // The getter logs a fixed name with an empty argument list, since there are no
            // parameters to describe.
            string methodName = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Product.ConcurrentSetProductExclusivityDataProvider.get_FieldId";
            var methodArguments = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, methodArguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                // Nothing is stored locally, so each read asks the wrapped object again and logs
                // again.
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
        string methodName = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Product.ConcurrentSetProductExclusivityDataProvider.GetData";
        var methodArguments = new StringBuilder();
        // Each argument is rendered through its ToString inside the interpolation. A null argument
        // leaves the text after '=' empty instead of failing.
        methodArguments.Append($"Eldeza.Collaboration.Core.Operations.SetValueOperation operation = {operation} ");
        methodArguments.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, methodArguments.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            // The elapsed time covers just this forwarded call. For example, if it takes 3 ms, the
            // entry reads 3 whatever the logging around it costs.
            var retVal = __item3.GetData(operation, readAccess);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, retVal, stopwatch.ElapsedMilliseconds);
            return retVal;
        }
        catch(Exception exception)
        {
            // The Warning entry carries only the name and the exception, with no elapsed time. The
            // bare throw keeps the original exception and its stack trace for the caller.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
}
