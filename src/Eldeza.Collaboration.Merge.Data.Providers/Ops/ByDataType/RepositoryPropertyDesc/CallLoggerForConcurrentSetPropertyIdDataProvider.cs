/*
 * Wraps a provider of the property-identifier field so that each call to GetData and each read of
 * FieldId writes a debug entry on entry and on success, times the inner call with a Stopwatch, and
 * writes a warning before rethrowing any exception. The constructor takes the wrapped object as a
 * plain object and casts it to four interfaces, keeping each view in its own readonly field.
 * GetData forwards through __item3 and FieldId through __item0. Nothing is reassigned after
 * construction, and DebuggerStepThrough makes the debugger step over these bodies.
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
/// Logging proxy for the property identifier provider; it forwards to the wrapped
/// ConcurrentSetPropertyIdDataProvider instance.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClassAttribute]
internal sealed class CallLoggerForConcurrentSetPropertyIdDataProvider :
    IConcurrentDataProviderForOperationOnRepositoryPropertyDescriptionSpecificValueField,
    IConcurrentDataProviderForOperationOnSpecificValueField,
    IConcurrentDataProviderForSpecificOperationOnSpecificDataField<SetValueOperation, SetValueOperationData, DataValueFieldId>,
    IConcurrentDataFieldIdProvider<DataValueFieldId>
{
    /// <summary>
    /// Casting a null reference to an interface yields null without throwing, so the guard on
    /// __value is what rejects a null wrapped object; a non-null object that lacks any of the four
    /// interfaces makes its cast throw InvalidCastException and construction fails.
    /// </summary>
    internal CallLoggerForConcurrentSetPropertyIdDataProvider(object __value, ILogger logger)
    {
        // The logger must be non-null because every member writes at least one debug entry.
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        // Every cast targets the same object, so all four fields refer to one instance.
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
        // Entries are logged under the wrapped provider's GetData name, which keeps them grouped
        // with that class.
        const string __methodName =
            "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.RepositoryPropertyDesc.ConcurrentSetPropertyIdDataProvider.GetData";
        // The argument text is built before the Debug call, so this formatting cost is paid even
        // when debug output is off.
        StringBuilder __arguments =
            new();
        __arguments.Append($"Eldeza.Collaboration.Core.Operations.SetValueOperation operation = {operation} ");
        __arguments.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
        // Started after the entry log, so the reported milliseconds exclude argument formatting
        // and logging.
        var __stopwatch =
            Stopwatch.StartNew();
        try
        {
            // The result is logged before it is returned, so its ToString runs on every call.
            var __result =
                __item3.GetData(operation, readAccess);
            // Stop runs only on the success path; if GetData throws, control jumps to the catch
            // and no elapsed time is logged.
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
            // The warning carries the method name and the exception object, but no timing.
            _logger.Warning(
                "{MethodName} throws {@Exception}",
                __methodName,
                __exception);
            // A bare throw rethrows the same exception with its original stack trace, so callers
            // see exactly what the wrapped provider threw.
            throw;
        }
    }

    /// <summary>
    /// Each read goes to the wrapped provider again; the value is not cached in this proxy.
    /// </summary>
    public DataValueFieldId FieldId
    {
        get
        {
            // The getter follows the same log pattern, with an empty argument list.
            const string __methodName =
                "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.RepositoryPropertyDesc.ConcurrentSetPropertyIdDataProvider.get_FieldId";
            StringBuilder __arguments =
                new();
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

    /// <summary>
    /// One logger instance is used by both members for entry, exit and failure entries.
    /// </summary>
    private readonly ILogger _logger;
}
