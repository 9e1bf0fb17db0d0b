/*
 * Wraps one provider object for operations on a single data type and adds call logging around
 * every member it exposes. The constructor casts that object to three interfaces and keeps each
 * view in its own field, and each public member forwards to the matching field. Every forwarded
 * call runs in the same order: format the arguments, log a debug entry, start a stopwatch, call
 * the inner member, then stop the watch and log the result with elapsed milliseconds. If the inner
 * call throws, a warning is logged and the exception is rethrown. Nothing is cached, so each call
 * reaches the wrapped object.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;
using System.Diagnostics;
using System.Text;
namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.RepositoryPropertyDesc;

/// <summary>
/// Implements the three interfaces the constructor casts the wrapped object to, so it can stand
/// wherever that object is typed as one of them.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClassAttribute]
internal sealed class CallLoggerForConcurrentRepositoryPropertyDescriptionOperationsDataProvider :
    IConcurrentDataProviderForSpecificOperationOnSpecificDataType<NewInstanceOperation, NewInstanceOperationData>,
    IConcurrentDataProviderForOperationsOnSpecificDataType,
    IConcurrentDataProviderForSpecificOperationOnSpecificDataType<SetValueOperation, SetValueOperationData>
{
    /// <summary>
    /// The wrapped object arrives as object and is cast once per interface. If it lacks any of the
    /// three, that cast throws InvalidCastException and no instance is created. Both arguments are
    /// null-checked before any field is set.
    /// </summary>
    internal CallLoggerForConcurrentRepositoryPropertyDescriptionOperationsDataProvider(
        object __value,
        ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        // All three fields refer to the same object. They differ only in the interface used for
        // dispatch, which is what selects the right GetData overload at compile time.
        __item0 =
            (IConcurrentDataProviderForOperationsOnSpecificDataType)__value;
        __item1 =
            (IConcurrentDataProviderForSpecificOperationOnSpecificDataType<NewInstanceOperation, NewInstanceOperationData>)__value;
        __item2 =
            (IConcurrentDataProviderForSpecificOperationOnSpecificDataType<SetValueOperation, SetValueOperationData>)__value;
    }

    public NewInstanceOperationData GetData(
        NewInstanceOperation operation,
        IMergeRepositoryReadAccess readAccess)
    {
        // The logged name is the wrapped provider's method, not this class. Both GetData overloads
        // log identical text, so only the argument string tells them apart in the log.
        const string __methodName =
            "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.RepositoryPropertyDesc.ConcurrentRepositoryPropertyDescriptionOperationsDataProvider.GetData";
        StringBuilder __arguments =
            new();
        // Interpolation calls ToString on each argument, and a null argument appears as nothing
        // after the equals sign.
        __arguments.Append($"Eldeza.Collaboration.Core.Operations.NewInstanceOperation operation = {operation} ");
        __arguments.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
        // This entry is written before the stopwatch starts, so formatting and logging the
        // arguments are left out of the reported time.
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
        var __stopwatch =
            Stopwatch.StartNew();
        try
        {
            var __result =
                __item1.GetData(operation, readAccess);
            // The stopwatch is stopped only on success, so the catch path logs no elapsed time.
            __stopwatch.Stop();
            _logger.Debug(
                "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                __methodName,
                __result,
                __stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch (Exception __exception)
        {
            // The exception object is logged at warning level. The bare throw then rethrows it
            // with its original stack trace, so callers see the same exception they would without
            // the wrapper.
            _logger.Warning(
                "{MethodName} throws {@Exception}",
                __methodName,
                __exception);
            throw;
        }
    }

    /// <summary>
    /// Follows the same steps as the NewInstanceOperation overload, but dispatches through __item2.
    /// </summary>
    public SetValueOperationData GetData(
        SetValueOperation operation,
        IMergeRepositoryReadAccess readAccess)
    {
        const string __methodName =
            "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.RepositoryPropertyDesc.ConcurrentRepositoryPropertyDescriptionOperationsDataProvider.GetData";
        StringBuilder __arguments =
            new();
        __arguments.Append($"Eldeza.Collaboration.Core.Operations.SetValueOperation operation = {operation} ");
        __arguments.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
        var __stopwatch =
            Stopwatch.StartNew();
        try
        {
            var __result =
                __item2.GetData(operation, readAccess);
            __stopwatch.Stop();
            _logger.Debug(
                "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                __methodName,
                __result,
                __stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch (Exception __exception)
        {
            _logger.Warning(
                "{MethodName} throws {@Exception}",
                __methodName,
                __exception);
            throw;
        }
    }

    public IReadOnlyList<DataTypeId> HandledDataTypes
    {
        get
        {
            const string __methodName =
                "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.RepositoryPropertyDesc.ConcurrentRepositoryPropertyDescriptionOperationsDataProvider.get_HandledDataTypes";
            StringBuilder __arguments =
                new();
            // The getter has no parameters, so the Arguments value logged here is the empty
            // string.
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            var __stopwatch =
                Stopwatch.StartNew();
            try
            {
                var __result =
                    __item0.HandledDataTypes;
                __stopwatch.Stop();
                _logger.Debug(
                    "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    __methodName,
                    __result,
                    __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception __exception)
            {
                _logger.Warning(
                    "{MethodName} throws {@Exception}",
                    __methodName,
                    __exception);
                throw;
            }
        }
    }

    /// <summary>
    /// These are views of the single wrapped object, one per implemented interface. Each is set
    /// once in the constructor and never reassigned.
    /// </summary>
    private readonly IConcurrentDataProviderForOperationsOnSpecificDataType
        __item0;

    private readonly IConcurrentDataProviderForSpecificOperationOnSpecificDataType<NewInstanceOperation, NewInstanceOperationData>
        __item1;

    private readonly IConcurrentDataProviderForSpecificOperationOnSpecificDataType<SetValueOperation, SetValueOperationData>
        __item2;

    private readonly ILogger _logger;
}
