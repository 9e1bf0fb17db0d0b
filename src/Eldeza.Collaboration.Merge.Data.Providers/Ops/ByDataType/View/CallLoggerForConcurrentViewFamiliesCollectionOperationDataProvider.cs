/*
 * Wraps a view reference-collection data provider so that each call to its members is logged with
 * its arguments, result and elapsed time. The wrapped object arrives as a plain object and is cast
 * once to each interface it must serve. Each public member logs its entry at debug level, forwards
 * the call to the matching cast reference, and logs the returned value with the elapsed
 * milliseconds. On an exception it logs a warning and rethrows the same exception. Besides those
 * references the wrapper holds only the logger, so its results are those of the wrapped provider.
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

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.View;

[InterceptorProxyClass]
[DebuggerStepThrough]
internal sealed class CallLoggerForConcurrentViewFamiliesCollectionOperationDataProvider
  :IConcurrentDataProviderForOperationOnViewSpecificReferenceCollectionField
  ,IConcurrentDataProviderForSpecificOperationOnSpecificDataField<AddReferenceIdToCollectionOperation, AddReferenceIdToCollectionOperationData, DataReferenceCollectionFieldId>
  ,IConcurrentDataProviderForSpecificOperationOnSpecificDataField<RemoveReferenceIdFromCollectionOperation, RemoveReferenceIdFromCollectionOperationData, DataReferenceCollectionFieldId>
  ,IConcurrentDataFieldIdProvider<DataReferenceCollectionFieldId>
{
    /// <summary>
    /// Each field is the same wrapped instance seen through a different interface, so a forwarded
    /// call reaches the implementation matching the caller's operation type.
    /// </summary>
    private readonly IConcurrentDataFieldIdProvider<DataReferenceCollectionFieldId> __item0;
    private readonly IConcurrentDataProviderForOperationOnSpecificReferenceCollectionField __item1;
    private readonly IConcurrentDataProviderForOperationOnViewSpecificReferenceCollectionField __item2;
    private readonly IConcurrentDataProviderForSpecificOperationOnSpecificDataField<AddReferenceIdToCollectionOperation, AddReferenceIdToCollectionOperationData, DataReferenceCollectionFieldId> __item3;
    private readonly IConcurrentDataProviderForSpecificOperationOnSpecificDataField<RemoveReferenceIdFromCollectionOperation, RemoveReferenceIdFromCollectionOperationData, DataReferenceCollectionFieldId> __item4;

    private readonly ILogger _logger;

    /// <summary>
    /// The passed object must implement all five interfaces. If one is missing, its cast throws
    /// InvalidCastException here at construction rather than on a later call.
    /// </summary>
    internal CallLoggerForConcurrentViewFamiliesCollectionOperationDataProvider(
      object __value
      ,ILogger logger
    )
    {
        // Casting null to an interface would succeed and yield null, so this check is what keeps a
        // null wrapped object from leaving null fields behind.
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = (IConcurrentDataFieldIdProvider<DataReferenceCollectionFieldId>) __value;
        __item1 = (IConcurrentDataProviderForOperationOnSpecificReferenceCollectionField) __value;
        __item2 = (IConcurrentDataProviderForOperationOnViewSpecificReferenceCollectionField) __value;
        __item3 = (IConcurrentDataProviderForSpecificOperationOnSpecificDataField<AddReferenceIdToCollectionOperation, AddReferenceIdToCollectionOperationData, DataReferenceCollectionFieldId>) __value;
        __item4 = (IConcurrentDataProviderForSpecificOperationOnSpecificDataField<RemoveReferenceIdFromCollectionOperation, RemoveReferenceIdFromCollectionOperationData, DataReferenceCollectionFieldId>) __value;
    }

    public AddReferenceIdToCollectionOperationData GetData(
      AddReferenceIdToCollectionOperation operation
      ,IMergeRepositoryReadAccess readAccess
    )
    {
        // The logged method name is this fixed string and not this class's name, so log entries
        // show ConcurrentViewFamiliesCollectionOperationDataProvider.GetData.
        var __methodName =  "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.View.ConcurrentViewFamiliesCollectionOperationDataProvider.GetData";
        {
            // The argument text is built from each argument's ToString before the debug call, so
            // this work is done even when debug output is filtered out.
            var __argumentsString = new StringBuilder();
            __argumentsString.Append($"Eldeza.Collaboration.Core.Operations.AddReferenceIdToCollectionOperation operation = {operation} ");
            __argumentsString.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsString.ToString());
        }

        // The stopwatch starts after the entry log and stops before the result log, so the
        // reported milliseconds cover only the forwarded call.
        var __stopwatch = Stopwatch.StartNew();

        try
        {
            var __result = __item3.GetData(operation, readAccess);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);

            return __result;
        }
        catch (Exception __exception)
        {
            // On failure the stopwatch is not stopped and no elapsed time is logged. The bare
            // throw rethrows the same exception with its stack trace intact, so callers see
            // exactly what the wrapped provider threw.
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
    }

    public RemoveReferenceIdFromCollectionOperationData GetData(
      RemoveReferenceIdFromCollectionOperation operation
      ,IMergeRepositoryReadAccess readAccess
    )
    {
        // This method follows the same pattern as the add overload but forwards remove operations
        // through the remove-typed reference.
        var __methodName =  "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.View.ConcurrentViewFamiliesCollectionOperationDataProvider.GetData";
        {
            var __argumentsString = new StringBuilder();
            __argumentsString.Append($"Eldeza.Collaboration.Core.Operations.RemoveReferenceIdFromCollectionOperation operation = {operation} ");
            __argumentsString.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsString.ToString());
        }

        var __stopwatch = Stopwatch.StartNew();

        try
        {
            var __result = __item4.GetData(operation, readAccess);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);

            return __result;
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
    }

    public DataReferenceCollectionFieldId FieldId
    {
        get
        {
            // The property getter is logged like a method under a get_FieldId name, with an empty
            // arguments string because a getter takes no arguments.
            var __methodName =  "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.View.ConcurrentViewFamiliesCollectionOperationDataProvider.get_FieldId";
            {
                var __argumentsString = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsString.ToString());
            }

            var __stopwatch = Stopwatch.StartNew();

            try
            {
                // Each read of FieldId goes to the wrapped provider, and nothing is cached in the
                // wrapper.
                var __result = __item0.FieldId;
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);

                return __result;
            }
            catch (Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
    }
}
