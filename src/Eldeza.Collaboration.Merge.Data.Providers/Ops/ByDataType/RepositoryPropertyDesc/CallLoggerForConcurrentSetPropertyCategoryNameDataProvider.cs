/*
 * Wraps one provider object for a single value field and logs each call made through the wrapper.
 * The constructor casts that object to four interfaces and keeps each view in its own field.
 * GetData forwards through the SetValueOperation field view, and FieldId forwards through the
 * field-id view. Each forwarded call logs a debug entry with its arguments and times the inner
 * call with a stopwatch. It then logs the result and elapsed milliseconds, or, on an exception,
 * logs a warning and rethrows.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;
using System.Diagnostics;
using System.Text;
using Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.RepositoryPropertyDesc;

/// <summary>
/// Exposes the four interfaces the wrapped object is cast to, so the wrapper can be used wherever
/// that object is typed as any of them.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClassAttribute]
internal sealed class CallLoggerForConcurrentSetPropertyCategoryNameDataProvider :
    IConcurrentDataProviderForOperationOnRepositoryPropertyDescriptionSpecificValueField,
    IConcurrentDataProviderForOperationOnSpecificValueField,
    IConcurrentDataProviderForSpecificOperationOnSpecificDataField<SetValueOperation, SetValueOperationData, DataValueFieldId>,
    IConcurrentDataFieldIdProvider<DataValueFieldId>
{
    /// <summary>
    /// Each of the four casts throws InvalidCastException if the wrapped object lacks that
    /// interface, so an object missing any one of them cannot be wrapped. Both arguments are
    /// null-checked before the logger is stored.
    /// </summary>
    internal CallLoggerForConcurrentSetPropertyCategoryNameDataProvider(object __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 =
            (IConcurrentDataFieldIdProvider<DataValueFieldId>)__value;
        __item1 =
            (IConcurrentDataProviderForOperationOnRepositoryPropertyDescriptionSpecificValueField)__value;
        __item2 =
            (IConcurrentDataProviderForOperationOnSpecificValueField)__value;
        __item3 =
            (IConcurrentDataProviderForSpecificOperationOnSpecificDataField<SetValueOperation
                ,
                SetValueOperationData,
                DataValueFieldId
            >)__value;
    }

    public SetValueOperationData GetData(
        SetValueOperation operation,
        IMergeRepositoryReadAccess readAccess)
    {
        // Names the wrapped provider's method rather than this class, so the log entries read as
        // if the wrapped provider wrote them.
        const string __methodName =
            "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.RepositoryPropertyDesc.ConcurrentSetPropertyCategoryNameDataProvider.GetData";
        StringBuilder __arguments =
            new();
        __arguments.Append($"Eldeza.Collaboration.Core.Operations.SetValueOperation operation = {operation} ");
        __arguments.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
        // Written before the stopwatch starts, so argument formatting stays out of the reported
        // time. A null argument formats as empty text.
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
        var __stopwatch =
            Stopwatch.StartNew();
        try
        {
            var __result =
                __item3.GetData(operation, readAccess);
            // Stopped only when the inner call returns, so a throwing call logs no elapsed time.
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
            // The exception is logged at warning level and rethrown with a bare throw, which keeps
            // its original stack trace for the caller.
            _logger.Warning(
                "{MethodName} throws {@Exception}",
                __methodName,
                __exception);
            throw;
        }
    }

    /// <summary>
    /// The value is not cached. Every read goes through __item0 and writes two log entries, so
    /// repeated reads repeat the logging.
    /// </summary>
    public DataValueFieldId FieldId
    {
        get
        {
            const string __methodName =
                "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.RepositoryPropertyDesc.ConcurrentSetPropertyCategoryNameDataProvider.get_FieldId";
            StringBuilder __arguments =
                new();
            // FieldId takes no parameters, so the Arguments value is always the empty string built
            // above.
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            var __stopwatch =
                Stopwatch.StartNew();
            try
            {
                var __result =
                    __item0.FieldId;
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
    /// All four fields hold the same object seen through different interfaces, and each is set once
    /// in the constructor.
    /// </summary>
    private readonly IConcurrentDataFieldIdProvider<DataValueFieldId>
        __item0;

    private readonly IConcurrentDataProviderForOperationOnRepositoryPropertyDescriptionSpecificValueField
        __item1;

    private readonly IConcurrentDataProviderForOperationOnSpecificValueField
        __item2;

    private readonly IConcurrentDataProviderForSpecificOperationOnSpecificDataField<SetValueOperation
        ,
        SetValueOperationData,
        DataValueFieldId
    >
        __item3;

    private readonly ILogger _logger;
}
