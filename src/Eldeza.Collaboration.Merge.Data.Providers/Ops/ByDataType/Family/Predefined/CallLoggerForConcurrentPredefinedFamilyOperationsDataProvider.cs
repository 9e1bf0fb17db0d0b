/*
 * Wraps one object that serves operation data for five operation kinds and also reports its
 * handled data types, and forwards every member to it through a matching interface reference. Each
 * call is logged at Debug level with its argument text before forwarding, and with its return
 * value and elapsed milliseconds after. An exception is logged as a Warning and rethrown with its
 * original stack trace. The constructor must cast the single wrapped object to all six interfaces;
 * beyond these readonly references the wrapper keeps no state, so its members can be called in any
 * order.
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
using Prisarix.Common.Logging;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Family.Predefined;

/// <summary>
/// The interface list matches the six fields below: one GetData overload per operation type, plus
/// the data-type listing from IConcurrentDataProviderForOperationsOnSpecificDataType.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentPredefinedFamilyOperationsDataProvider : IConcurrentDataProviderForSpecificOperationOnSpecificDataType<NewInstanceOperation, NewInstanceOperationData>, IConcurrentDataProviderForOperationsOnSpecificDataType, IConcurrentDataProviderForSpecificOperationOnSpecificDataType<SetValueOperation, SetValueOperationData>, IConcurrentDataProviderForSpecificOperationOnSpecificDataType<SetInstanceValueOpenedOperation, SetInstanceValueOpenedOperationData>, IConcurrentDataProviderForSpecificOperationOnSpecificDataType<SetInstanceValueOperation, SetInstanceValueOperationData>, IConcurrentDataProviderForSpecificOperationOnSpecificDataType<ClearInstanceValueOperation, ClearInstanceValueOperationData>
{
    /// <summary>
    /// All six fields reference the same wrapped object; one typed reference per interface lets
    /// each member call the matching inner member without casting on every call.
    /// </summary>
    private readonly IConcurrentDataProviderForOperationsOnSpecificDataType __item0;
    private readonly IConcurrentDataProviderForSpecificOperationOnSpecificDataType<ClearInstanceValueOperation, ClearInstanceValueOperationData> __item1;
    private readonly IConcurrentDataProviderForSpecificOperationOnSpecificDataType<NewInstanceOperation, NewInstanceOperationData> __item2;
    private readonly IConcurrentDataProviderForSpecificOperationOnSpecificDataType<SetInstanceValueOpenedOperation, SetInstanceValueOpenedOperationData> __item3;
    private readonly IConcurrentDataProviderForSpecificOperationOnSpecificDataType<SetInstanceValueOperation, SetInstanceValueOperationData> __item4;
    private readonly IConcurrentDataProviderForSpecificOperationOnSpecificDataType<SetValueOperation, SetValueOperationData> __item5;
    private readonly ILogger _logger;

    /// <summary>
    /// The wrapped object arrives as object and is cast once per interface, so an object lacking
    /// any of the six interfaces fails here with InvalidCastException rather than at a later call.
    /// </summary>
    internal CallLoggerForConcurrentPredefinedFamilyOperationsDataProvider(object __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));

        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

        _logger = logger;

        // The casts run in field order after the logger is set; the first interface that is
        // missing stops construction, and no instance is returned.
        __item0 = (IConcurrentDataProviderForOperationsOnSpecificDataType)__value;

        __item1 = (IConcurrentDataProviderForSpecificOperationOnSpecificDataType<ClearInstanceValueOperation, ClearInstanceValueOperationData>)__value;

        __item2 = (IConcurrentDataProviderForSpecificOperationOnSpecificDataType<NewInstanceOperation, NewInstanceOperationData>)__value;

        __item3 = (IConcurrentDataProviderForSpecificOperationOnSpecificDataType<SetInstanceValueOpenedOperation, SetInstanceValueOpenedOperationData>)__value;

        __item4 = (IConcurrentDataProviderForSpecificOperationOnSpecificDataType<SetInstanceValueOperation, SetInstanceValueOperationData>)__value;

        __item5 = (IConcurrentDataProviderForSpecificOperationOnSpecificDataType<SetValueOperation, SetValueOperationData>)__value;
    }

    /// <summary>
    /// Returns exactly the reference the wrapped object gives, so callers see the same list
    /// instance the inner provider exposes.
    /// </summary>
    public IReadOnlyList<DataTypeId> HandledDataTypes
    {
        get
        {
            string __methodName = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Family.Predefined.ConcurrentPredefinedFamilyOperationsDataProvider.get_HandledDataTypes";

            StringBuilder __arguments = new StringBuilder();

            // A property getter takes no arguments, so the builder stays empty and the call entry
            // carries no argument text.
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());

            var stopwatch = Stopwatch.StartNew();

            try
            {
                var returnValue = __item0.HandledDataTypes;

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

    public ClearInstanceValueOperationData GetData(ClearInstanceValueOperation operation, IMergeRepositoryReadAccess readAccess)
    {
        // All five overloads log the same method name, so the argument text, which starts with the
        // operation's full type name, is what tells the overloads apart in the log.
        string __methodName = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Family.Predefined.ConcurrentPredefinedFamilyOperationsDataProvider.GetData";

        StringBuilder __arguments = new StringBuilder();

        // Each argument is written as its declared type, its name and its interpolated value,
        // followed by a space. For example, an operation whose ToString gives X yields
        // "Eldeza.Collaboration.Core.Operations.ClearInstanceValueOperation operation = X ". A
        // null argument interpolates as empty text.
        __arguments.Append($"Eldeza.Collaboration.Core.Operations.ClearInstanceValueOperation operation = {operation} ");

        __arguments.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");

        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());

        // Started only after the call entry is logged, so the measured time covers the wrapped
        // GetData and none of the argument formatting.
        var stopwatch = Stopwatch.StartNew();

        try
        {
            var returnValue = __item1.GetData(operation, readAccess);

            stopwatch.Stop();

            // ElapsedMilliseconds counts whole milliseconds, so a call taking 12.7 ms is logged as
            // 12 and one under 1 ms as 0.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, returnValue, stopwatch.ElapsedMilliseconds);

            return returnValue;
        }
        catch (Exception ex)
        {
            // Catches anything thrown inside the try, including from the return-value log entry;
            // the stopwatch is left running and the warning carries no elapsed time.
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);

            // The bare throw rethrows the same exception with its stack trace intact, so the
            // wrapper neither swallows nor replaces a failure.
            throw;
        }
    }

    /// <summary>
    /// Same wrapping as the overload above, but overload resolution on the NewInstanceOperation
    /// argument routes the call to __item2.
    /// </summary>
    public NewInstanceOperationData GetData(NewInstanceOperation operation, IMergeRepositoryReadAccess readAccess)
    {
        string __methodName = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Family.Predefined.ConcurrentPredefinedFamilyOperationsDataProvider.GetData";

        StringBuilder __arguments = new StringBuilder();

        __arguments.Append($"Eldeza.Collaboration.Core.Operations.NewInstanceOperation operation = {operation} ");

        __arguments.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");

        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());

        var stopwatch = Stopwatch.StartNew();

        try
        {
            var returnValue = __item2.GetData(operation, readAccess);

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

    /// <summary>
    /// Routes SetInstanceValueOpenedOperation to __item3. Its argument text names
    /// SetInstanceValueOpenedOperation, which separates it in the log from the
    /// SetInstanceValueOperation overload below, since both share the method name.
    /// </summary>
    public SetInstanceValueOpenedOperationData GetData(SetInstanceValueOpenedOperation operation, IMergeRepositoryReadAccess readAccess)
    {
        string __methodName = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Family.Predefined.ConcurrentPredefinedFamilyOperationsDataProvider.GetData";

        StringBuilder __arguments = new StringBuilder();

        __arguments.Append($"Eldeza.Collaboration.Core.Operations.SetInstanceValueOpenedOperation operation = {operation} ");

        __arguments.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");

        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());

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
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);

            throw;
        }
    }

    /// <summary>
    /// Routes SetInstanceValueOperation to __item4 with the same logging, timing and rethrow steps.
    /// </summary>
    public SetInstanceValueOperationData GetData(SetInstanceValueOperation operation, IMergeRepositoryReadAccess readAccess)
    {
        string __methodName = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Family.Predefined.ConcurrentPredefinedFamilyOperationsDataProvider.GetData";

        StringBuilder __arguments = new StringBuilder();

        __arguments.Append($"Eldeza.Collaboration.Core.Operations.SetInstanceValueOperation operation = {operation} ");

        __arguments.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");

        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());

        var stopwatch = Stopwatch.StartNew();

        try
        {
            var returnValue = __item4.GetData(operation, readAccess);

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

    /// <summary>
    /// Routes SetValueOperation to __item5; like the other overloads, it returns the inner result
    /// unchanged.
    /// </summary>
    public SetValueOperationData GetData(SetValueOperation operation, IMergeRepositoryReadAccess readAccess)
    {
        string __methodName = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Family.Predefined.ConcurrentPredefinedFamilyOperationsDataProvider.GetData";

        StringBuilder __arguments = new StringBuilder();

        __arguments.Append($"Eldeza.Collaboration.Core.Operations.SetValueOperation operation = {operation} ");

        __arguments.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");

        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());

        var stopwatch = Stopwatch.StartNew();

        try
        {
            var returnValue = __item5.GetData(operation, readAccess);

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
