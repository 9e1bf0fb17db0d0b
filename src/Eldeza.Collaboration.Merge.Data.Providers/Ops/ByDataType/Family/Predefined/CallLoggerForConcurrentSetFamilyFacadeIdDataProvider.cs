/*
 * Wraps one object that supplies a DataValueFieldId and SetValueOperation data for that field. It
 * forwards FieldId and GetData to that object, logging each call at Debug level with its
 * arguments, its result and the elapsed milliseconds. Exceptions from the forwarded call are
 * logged as Warnings and rethrown unchanged.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Family.Predefined;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentSetFamilyFacadeIdDataProvider : IConcurrentDataProviderForOperationOnPredefinedFamilySpecificValueField, Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataProviderForOperationOnSpecificValueField, Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataProviderForSpecificOperationOnSpecificDataField<SetValueOperation, SetValueOperationData, DataValueFieldId>, Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataFieldIdProvider<DataValueFieldId>
{
    /// <summary>
    /// All four fields point to the one wrapped object seen through different interfaces; FieldId
    /// reads through __item0 and GetData through __item3.
    /// </summary>
    private readonly Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataFieldIdProvider<DataValueFieldId> __item0;
    private readonly IConcurrentDataProviderForOperationOnPredefinedFamilySpecificValueField __item1;
    private readonly Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataProviderForOperationOnSpecificValueField __item2;
    private readonly Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataProviderForSpecificOperationOnSpecificDataField<SetValueOperation, SetValueOperationData, DataValueFieldId> __item3;
    private readonly ILogger _logger;

    /// <summary>
    /// Each cast must succeed for the constructor to finish, so the wrapped object has to implement
    /// all four interfaces or construction throws InvalidCastException.
    /// </summary>
    internal CallLoggerForConcurrentSetFamilyFacadeIdDataProvider(object __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));

        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

        _logger = logger;

        __item0 = (Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataFieldIdProvider<DataValueFieldId>)__value;

        __item1 = (IConcurrentDataProviderForOperationOnPredefinedFamilySpecificValueField)__value;

        __item2 = (Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataProviderForOperationOnSpecificValueField)__value;

        __item3 = (Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataProviderForSpecificOperationOnSpecificDataField<SetValueOperation, SetValueOperationData, DataValueFieldId>)__value;
    }

    public DataValueFieldId FieldId
    {
        get
        {
            // The logged name drops the CallLoggerFor prefix and uses get_FieldId, the getter name
            // of the property.
            string __methodName = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Family.Predefined.ConcurrentSetFamilyFacadeIdDataProvider.get_FieldId";

            StringBuilder __arguments = new StringBuilder();

            // A getter has no arguments, so the call entry carries empty argument text.
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());

            var stopwatch = Stopwatch.StartNew();

            try
            {
                var returnValue = __item0.FieldId;

                stopwatch.Stop();

                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, returnValue, stopwatch.ElapsedMilliseconds);

                return returnValue;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);

                throw;
            }
        }
    }

    /// <summary>
    /// Only one GetData overload exists here, so the logged name alone identifies the call; the
    /// operation and read access appear through their ToString text.
    /// </summary>
    public SetValueOperationData GetData(SetValueOperation operation, IMergeRepositoryReadAccess readAccess)
    {
        string __methodName = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Family.Predefined.ConcurrentSetFamilyFacadeIdDataProvider.GetData";

        StringBuilder __arguments = new StringBuilder();

        __arguments.Append($"Eldeza.Collaboration.Core.Operations.SetValueOperation operation = {operation} ");

        __arguments.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");

        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());

        // Only the forwarded call is timed, and whole milliseconds are logged, so 3.9 ms appears
        // as 3.
        var stopwatch = Stopwatch.StartNew();

        try
        {
            var returnValue = __item3.GetData(operation, readAccess);

            stopwatch.Stop();

            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, returnValue, stopwatch.ElapsedMilliseconds);

            return returnValue;
        }
        catch (Exception ex)
        {
            // Exceptions, including any thrown while logging the return value, are logged without
            // timing and rethrown with their stack trace intact.
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);

            throw;
        }
    }
}
