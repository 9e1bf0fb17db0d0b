/*
 * Wraps one provider object for a single value field and logs every call passing through it. The
 * constructor casts that object to four interfaces and stores each view separately. GetData
 * forwards through the SetValueOperation view and FieldId through the field-id view. A call logs
 * its arguments at debug level, times the inner call, and logs either the result with elapsed
 * milliseconds or a warning with the exception. In the failure case the exception is rethrown.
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
/// Carries the same four interfaces the wrapped object is cast to, so it can replace that object
/// for callers typed as any of them.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClassAttribute]
internal sealed class CallLoggerForConcurrentSetPropertyClarificationDataProvider :
    IConcurrentDataProviderForOperationOnRepositoryPropertyDescriptionSpecificValueField,
    IConcurrentDataProviderForOperationOnSpecificValueField,
    IConcurrentDataProviderForSpecificOperationOnSpecificDataField<SetValueOperation, SetValueOperationData, DataValueFieldId>,
    IConcurrentDataFieldIdProvider<DataValueFieldId>
{
    /// <summary>
    /// If the wrapped object does not implement all four interfaces, one of the casts throws
    /// InvalidCastException and construction fails. The null checks on the object and the logger
    /// run first.
    /// </summary>
    internal CallLoggerForConcurrentSetPropertyClarificationDataProvider(object __value, ILogger logger)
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
        // The logged name belongs to the wrapped provider's method, not to this wrapper type.
        const string __methodName =
            "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.RepositoryPropertyDesc.ConcurrentSetPropertyClarificationDataProvider.GetData";
        StringBuilder __arguments =
            new();
        __arguments.Append($"Eldeza.Collaboration.Core.Operations.SetValueOperation operation = {operation} ");
        __arguments.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
        // Logging happens before timing begins, so only the inner call is measured. A null
        // argument is written as empty text by the interpolation above.
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
        var __stopwatch =
            Stopwatch.StartNew();
        try
        {
            var __result =
                __item3.GetData(operation, readAccess);
            // Reached only when the inner call returns normally, so a throwing call logs no
            // duration.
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
            // Logs the exception as a warning, then rethrows it with a bare throw so the original
            // stack trace reaches the caller.
            _logger.Warning(
                "{MethodName} throws {@Exception}",
                __methodName,
                __exception);
            throw;
        }
    }

    /// <summary>
    /// Every read forwards to __item0 and logs both a call entry and a result entry, since nothing
    /// is cached.
    /// </summary>
    public DataValueFieldId FieldId
    {
        get
        {
            const string __methodName =
                "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.RepositoryPropertyDesc.ConcurrentSetPropertyClarificationDataProvider.get_FieldId";
            StringBuilder __arguments =
                new();
            // With no parameters, the Arguments value logged here is the empty string.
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
    /// Four views of the same wrapped object, one per interface, each assigned once in the
    /// constructor.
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
