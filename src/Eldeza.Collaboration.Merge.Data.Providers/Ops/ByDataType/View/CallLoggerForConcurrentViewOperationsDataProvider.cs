/*
 * Wraps a view operations data provider so that each call through it is logged, timed and passed
 * on. The constructor takes the wrapped provider as an object and casts it to each of the four
 * interfaces it serves. The three GetData overloads (new-instance, add-reference and
 * remove-reference) and the HandledDataTypes getter each log their entry at debug level, forward
 * to the matching cast reference, and then log the result with its elapsed milliseconds. An
 * exception from the wrapped provider is logged as a warning and rethrown unchanged, so callers
 * get the same results and errors as from the wrapped object itself.
 */
using System.Diagnostics;
using System.Text;

using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;

using Prisarix.Common.Logging;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.View;

[InterceptorProxyClass]
[DebuggerStepThrough]
internal sealed class CallLoggerForConcurrentViewOperationsDataProvider
  :IConcurrentDataProviderForSpecificOperationOnSpecificDataType<NewInstanceOperation, NewInstanceOperationData>
  ,IConcurrentDataProviderForSpecificOperationOnSpecificDataType<AddReferenceIdToCollectionOperation, AddReferenceIdToCollectionOperationData>
  ,IConcurrentDataProviderForSpecificOperationOnSpecificDataType<RemoveReferenceIdFromCollectionOperation, RemoveReferenceIdFromCollectionOperationData>
  ,IConcurrentDataProviderForOperationsOnSpecificDataType
{
    /// <summary>
    /// All four fields point at the same wrapped instance. Which one is used depends on which
    /// overload or member of this class the caller reaches.
    /// </summary>
    private readonly IConcurrentDataProviderForOperationsOnSpecificDataType __item0;
    private readonly IConcurrentDataProviderForSpecificOperationOnSpecificDataType<AddReferenceIdToCollectionOperation, AddReferenceIdToCollectionOperationData> __item1;
    private readonly IConcurrentDataProviderForSpecificOperationOnSpecificDataType<NewInstanceOperation, NewInstanceOperationData> __item2;
    private readonly IConcurrentDataProviderForSpecificOperationOnSpecificDataType<RemoveReferenceIdFromCollectionOperation, RemoveReferenceIdFromCollectionOperationData> __item3;

    private readonly ILogger _logger;

    /// <summary>
    /// Construction fails with InvalidCastException when the passed object lacks any of the four
    /// interfaces, so a mismatched wrapped object shows up as soon as the wrapper is built.
    /// </summary>
    internal CallLoggerForConcurrentViewOperationsDataProvider(
      object __value
      ,ILogger logger
    )
    {
        // Casting null to an interface would succeed and yield null, so this check is what stops a
        // null wrapped object from producing null fields.
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = (IConcurrentDataProviderForOperationsOnSpecificDataType) __value;
        __item1 = (IConcurrentDataProviderForSpecificOperationOnSpecificDataType<AddReferenceIdToCollectionOperation, AddReferenceIdToCollectionOperationData>) __value;
        __item2 = (IConcurrentDataProviderForSpecificOperationOnSpecificDataType<NewInstanceOperation, NewInstanceOperationData>) __value;
        __item3 = (IConcurrentDataProviderForSpecificOperationOnSpecificDataType<RemoveReferenceIdFromCollectionOperation, RemoveReferenceIdFromCollectionOperationData>) __value;
    }

    public AddReferenceIdToCollectionOperationData GetData(
      AddReferenceIdToCollectionOperation operation
      ,IMergeRepositoryReadAccess readAccess
    )
    {
        // All three overloads log under the same fixed name ending in GetData. The operation type
        // written into the argument text is what tells them apart in the log.
        var __methodName =  "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.View.ConcurrentViewOperationsDataProvider.GetData";
        {
            var __argumentsString = new StringBuilder();
            __argumentsString.Append($"Eldeza.Collaboration.Core.Operations.AddReferenceIdToCollectionOperation operation = {operation} ");
            __argumentsString.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsString.ToString());
        }

        // Timing starts after the argument text is logged and stops before the result is logged,
        // so only the forwarded call is measured.
        var __stopwatch = Stopwatch.StartNew();

        try
        {
            var __result = __item1.GetData(operation, readAccess);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);

            return __result;
        }
        catch (Exception __exception)
        {
            // On failure the stopwatch is left running and no elapsed time is logged. The bare
            // throw keeps the original exception and its stack trace for the caller.
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
    }

    public NewInstanceOperationData GetData(
      NewInstanceOperation operation
      ,IMergeRepositoryReadAccess readAccess
    )
    {
        // The new-instance overload follows the same log, time, forward and rethrow sequence,
        // reaching the wrapped object through its NewInstanceOperation-typed reference.
        var __methodName =  "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.View.ConcurrentViewOperationsDataProvider.GetData";
        {
            var __argumentsString = new StringBuilder();
            __argumentsString.Append($"Eldeza.Collaboration.Core.Operations.NewInstanceOperation operation = {operation} ");
            __argumentsString.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsString.ToString());
        }

        var __stopwatch = Stopwatch.StartNew();

        try
        {
            var __result = __item2.GetData(operation, readAccess);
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

    public RemoveReferenceIdFromCollectionOperationData GetData(
      RemoveReferenceIdFromCollectionOperation operation
      ,IMergeRepositoryReadAccess readAccess
    )
    {
        // The remove overload differs only in the operation type it logs and the reference it
        // forwards through.
        var __methodName =  "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.View.ConcurrentViewOperationsDataProvider.GetData";
        {
            var __argumentsString = new StringBuilder();
            __argumentsString.Append($"Eldeza.Collaboration.Core.Operations.RemoveReferenceIdFromCollectionOperation operation = {operation} ");
            __argumentsString.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsString.ToString());
        }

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
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
    }

    public IReadOnlyList<DataTypeId> HandledDataTypes
    {
        get
        {
            // The getter is logged as get_HandledDataTypes with an empty arguments string. The
            // list it logs and returns is whatever the wrapped provider returns on this read.
            var __methodName =  "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.View.ConcurrentViewOperationsDataProvider.get_HandledDataTypes";
            {
                var __argumentsString = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsString.ToString());
            }

            var __stopwatch = Stopwatch.StartNew();

            try
            {
                var __result = __item0.HandledDataTypes;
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
