/*
 * Wraps three value-field data providers in logging decorators that pass every GetData call and
 * FieldId read to the wrapped object and return its answer unchanged. Each decorator takes one
 * object, casts it to each interface it exposes, and keeps the casts as separate fields. Every
 * forwarded call logs its name and arguments at Debug and times the inner call with a Stopwatch.
 * It then logs the result and elapsed milliseconds at Debug, or logs a thrown exception at Warning
 * before rethrowing it. The three classes differ only in the method names written to the log.
 */
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType;
using Eldeza.Collaboration.Core.Operations;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Common.Logging;
using System;
using Eldeza.Interceptors;
using System.Diagnostics;
using System.Text;
using System.Linq;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.CustomFamilyDesc
{
    /// <summary>
    /// Logging decorator for a set-family-facade-id provider; DebuggerStepThrough keeps the
    /// debugger from stopping inside its members when stepping.
    /// </summary>
    [InterceptorProxyClass]
    [DebuggerStepThrough]
    internal sealed class CallLoggerForConcurrentSetFamilyFacadeIdDataProvider : IConcurrentDataProviderForOperationOnCustomFamilyDescriptionSpecificValueField, IConcurrentDataProviderForOperationOnSpecificValueField, IConcurrentDataProviderForSpecificOperationOnSpecificDataField<SetValueOperation, SetValueOperationData, DataValueFieldId>, IConcurrentDataFieldIdProvider<DataValueFieldId>
    {
        // IConcurrentDataFieldIdProvider<DataValueFieldId>
        private readonly IConcurrentDataFieldIdProvider<DataValueFieldId> __item0;

        // IConcurrentDataProviderForOperationOnCustomFamilyDescriptionSpecificValueField
        private readonly IConcurrentDataProviderForOperationOnCustomFamilyDescriptionSpecificValueField __item1;

        // IConcurrentDataProviderForOperationOnSpecificValueField
        private readonly IConcurrentDataProviderForOperationOnSpecificValueField __item2;

        // IConcurrentDataProviderForSpecificOperationOnSpecificDataField<SetValueOperation, SetValueOperationData, DataValueFieldId>
        private readonly IConcurrentDataProviderForSpecificOperationOnSpecificDataField<SetValueOperation, SetValueOperationData, DataValueFieldId> __item3;
        /// <summary>
        /// Receives the Debug and Warning entries written by both forwarded members.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// Both arguments must be non-null, and the object must implement all four interfaces
        /// below; otherwise the casts throw InvalidCastException and no decorator is built.
        /// </summary>
        internal CallLoggerForConcurrentSetFamilyFacadeIdDataProvider(object __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, "__value");
            Guard.ThrowIf.Argument.IsNull(logger, "logger");

            _logger = logger;

            // All four fields point at the same wrapped object, each typed through a different
            // interface.
            __item0 = (IConcurrentDataFieldIdProvider<DataValueFieldId>)__value;
            __item1 = (IConcurrentDataProviderForOperationOnCustomFamilyDescriptionSpecificValueField)__value;
            __item2 = (IConcurrentDataProviderForOperationOnSpecificValueField)__value;
            __item3 = (IConcurrentDataProviderForSpecificOperationOnSpecificDataField<SetValueOperation, SetValueOperationData, DataValueFieldId>)__value;
        }

        /// <summary>
        /// Returns exactly what the wrapped provider's GetData returns, with logging around it; the
        /// arguments appear in the log text through their ToString.
        /// </summary>
        public SetValueOperationData GetData(SetValueOperation operation, IMergeRepositoryReadAccess readAccess)
        {
            // The logged method name is the wrapped provider's, not this decorator's, so log
            // entries read as calls on the inner provider.
            string methodName = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.CustomFamilyDesc.ConcurrentSetFamilyFacadeIdDataProvider.GetData";
            var __callArguments = new StringBuilder();
            __callArguments.Append($"Eldeza.Collaboration.Core.Operations.SetValueOperation operation = {operation} ");
            __callArguments.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
            // Logged before the stopwatch starts, so the cost of building and writing this entry
            // is not counted in the elapsed time.
            _logger.Debug("{MethodName} is called {Arguments}", methodName, __callArguments.ToString());

            var __stopwatch = Stopwatch.StartNew();

            try
            {
                // Calls through the SetValueOperation-specific interface; the result is passed to
                // the logger as an object and formatted there.
                var __result = __item3.GetData(operation, readAccess);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception __exception)
            {
                // The bare throw rethrows the original exception object with its stack trace, so
                // callers see the same failure; no elapsed time is logged on this path.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
                throw;
            }
        }
        /// <summary>
        /// Forwarded through the field-id interface rather than the GetData one; the same object
        /// answers both.
        /// </summary>
        public DataValueFieldId FieldId
        {
            get
            {
                string methodName = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.CustomFamilyDesc.ConcurrentSetFamilyFacadeIdDataProvider.get_FieldId";
                // A property getter has no parameters, so the Arguments placeholder is filled with
                // an empty string.
                var __callArguments = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, __callArguments.ToString());

                var __stopwatch = Stopwatch.StartNew();

                try
                {
                    // Exceptions from the wrapped getter are logged and rethrown the same way as
                    // in GetData.
                    var __result = __item0.FieldId;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, __stopwatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (Exception __exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
                    throw;
                }
            }
        }
    }

    /// <summary>
    /// Same decorator shape as the facade-id logger, for the set-family-name provider; only the
    /// logged method names differ.
    /// </summary>
    [InterceptorProxyClass]
    [DebuggerStepThrough]
    internal sealed class CallLoggerForConcurrentSetFamilyNameDataProvider : IConcurrentDataProviderForOperationOnCustomFamilyDescriptionSpecificValueField, IConcurrentDataProviderForOperationOnSpecificValueField, IConcurrentDataProviderForSpecificOperationOnSpecificDataField<SetValueOperation, SetValueOperationData, DataValueFieldId>, IConcurrentDataFieldIdProvider<DataValueFieldId>
    {
        // IConcurrentDataFieldIdProvider<DataValueFieldId>
        private readonly IConcurrentDataFieldIdProvider<DataValueFieldId> __item0;

        // IConcurrentDataProviderForOperationOnCustomFamilyDescriptionSpecificValueField
        private readonly IConcurrentDataProviderForOperationOnCustomFamilyDescriptionSpecificValueField __item1;

        // IConcurrentDataProviderForOperationOnSpecificValueField
        private readonly IConcurrentDataProviderForOperationOnSpecificValueField __item2;

        // IConcurrentDataProviderForSpecificOperationOnSpecificDataField<SetValueOperation, SetValueOperationData, DataValueFieldId>
        private readonly IConcurrentDataProviderForSpecificOperationOnSpecificDataField<SetValueOperation, SetValueOperationData, DataValueFieldId> __item3;
        private readonly ILogger _logger;

        /// <summary>
        /// Same preconditions: non-null arguments and an object implementing all four interfaces,
        /// or the casts throw.
        /// </summary>
        internal CallLoggerForConcurrentSetFamilyNameDataProvider(object __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, "__value");
            Guard.ThrowIf.Argument.IsNull(logger, "logger");

            _logger = logger;

            __item0 = (IConcurrentDataFieldIdProvider<DataValueFieldId>)__value;
            __item1 = (IConcurrentDataProviderForOperationOnCustomFamilyDescriptionSpecificValueField)__value;
            __item2 = (IConcurrentDataProviderForOperationOnSpecificValueField)__value;
            __item3 = (IConcurrentDataProviderForSpecificOperationOnSpecificDataField<SetValueOperation, SetValueOperationData, DataValueFieldId>)__value;
        }

        /// <summary>
        /// Delegates to the wrapped GetData and returns its result unchanged; the entry, the result
        /// and the elapsed time go to Debug.
        /// </summary>
        public SetValueOperationData GetData(SetValueOperation operation, IMergeRepositoryReadAccess readAccess)
        {
            // Names the wrapped set-family-name provider, so its log entries can be told apart
            // from those of the other two decorators.
            string methodName = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.CustomFamilyDesc.ConcurrentSetFamilyNameDataProvider.GetData";
            var __callArguments = new StringBuilder();
            __callArguments.Append($"Eldeza.Collaboration.Core.Operations.SetValueOperation operation = {operation} ");
            __callArguments.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, __callArguments.ToString());

            var __stopwatch = Stopwatch.StartNew();

            try
            {
                // Forwards to the wrapped provider; a thrown exception skips the result log and
                // goes to the catch below.
                var __result = __item3.GetData(operation, readAccess);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
                throw;
            }
        }
        public DataValueFieldId FieldId
        {
            get
            {
                string methodName = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.CustomFamilyDesc.ConcurrentSetFamilyNameDataProvider.get_FieldId";
                var __callArguments = new StringBuilder();
                // Logged with empty arguments, as the getter takes none.
                _logger.Debug("{MethodName} is called {Arguments}", methodName, __callArguments.ToString());

                var __stopwatch = Stopwatch.StartNew();

                try
                {
                    var __result = __item0.FieldId;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, __stopwatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (Exception __exception)
                {
                    // Failures from the wrapped FieldId getter are logged at Warning and rethrown
                    // unchanged.
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
                    throw;
                }
            }
        }
    }

    /// <summary>
    /// Third decorator with the same shape, for the set-family-type provider; its forwarding and
    /// logging match the other two line for line.
    /// </summary>
    [InterceptorProxyClass]
    [DebuggerStepThrough]
    internal sealed class CallLoggerForConcurrentSetFamilyTypeDataProvider : IConcurrentDataProviderForOperationOnCustomFamilyDescriptionSpecificValueField, IConcurrentDataProviderForOperationOnSpecificValueField, IConcurrentDataProviderForSpecificOperationOnSpecificDataField<SetValueOperation, SetValueOperationData, DataValueFieldId>, IConcurrentDataFieldIdProvider<DataValueFieldId>
    {
        // IConcurrentDataFieldIdProvider<DataValueFieldId>
        private readonly IConcurrentDataFieldIdProvider<DataValueFieldId> __item0;

        // IConcurrentDataProviderForOperationOnCustomFamilyDescriptionSpecificValueField
        private readonly IConcurrentDataProviderForOperationOnCustomFamilyDescriptionSpecificValueField __item1;

        // IConcurrentDataProviderForOperationOnSpecificValueField
        private readonly IConcurrentDataProviderForOperationOnSpecificValueField __item2;

        // IConcurrentDataProviderForSpecificOperationOnSpecificDataField<SetValueOperation, SetValueOperationData, DataValueFieldId>
        private readonly IConcurrentDataProviderForSpecificOperationOnSpecificDataField<SetValueOperation, SetValueOperationData, DataValueFieldId> __item3;
        private readonly ILogger _logger;

        /// <summary>
        /// Throws on a null argument, or at the casts if the object lacks any of the four
        /// interfaces.
        /// </summary>
        internal CallLoggerForConcurrentSetFamilyTypeDataProvider(object __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, "__value");
            Guard.ThrowIf.Argument.IsNull(logger, "logger");

            _logger = logger;

            __item0 = (IConcurrentDataFieldIdProvider<DataValueFieldId>)__value;
            __item1 = (IConcurrentDataProviderForOperationOnCustomFamilyDescriptionSpecificValueField)__value;
            __item2 = (IConcurrentDataProviderForOperationOnSpecificValueField)__value;
            __item3 = (IConcurrentDataProviderForSpecificOperationOnSpecificDataField<SetValueOperation, SetValueOperationData, DataValueFieldId>)__value;
        }

        /// <summary>
        /// Times only the wrapped GetData call; for example, a 12 ms inner call is logged as
        /// returning its result for 12 ms.
        /// </summary>
        public SetValueOperationData GetData(SetValueOperation operation, IMergeRepositoryReadAccess readAccess)
        {
            string methodName = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.CustomFamilyDesc.ConcurrentSetFamilyTypeDataProvider.GetData";
            var __callArguments = new StringBuilder();
            __callArguments.Append($"Eldeza.Collaboration.Core.Operations.SetValueOperation operation = {operation} ");
            __callArguments.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, __callArguments.ToString());

            var __stopwatch = Stopwatch.StartNew();

            try
            {
                // The result is returned as it came back, after being handed to the Debug entry.
                var __result = __item3.GetData(operation, readAccess);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
                throw;
            }
        }
        public DataValueFieldId FieldId
        {
            get
            {
                // Names the wrapped set-family-type provider's get_FieldId accessor, the runtime
                // name of the FieldId getter.
                string methodName = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.CustomFamilyDesc.ConcurrentSetFamilyTypeDataProvider.get_FieldId";
                var __callArguments = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, __callArguments.ToString());

                var __stopwatch = Stopwatch.StartNew();

                try
                {
                    // Reads the wrapped object's FieldId through the field-id interface and
                    // returns the value unchanged.
                    var __result = __item0.FieldId;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, __stopwatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (Exception __exception)
                {
                    // The original exception reaches the caller after the Warning entry, and the
                    // stopwatch is simply left behind.
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
                    throw;
                }
            }
        }
    }
}
