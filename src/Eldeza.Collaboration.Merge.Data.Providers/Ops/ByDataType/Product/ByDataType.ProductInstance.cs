/*
 * Forwards every call it receives to a single target object held under five provider interfaces
 * for reference collection fields, and wraps each call in logging. Each member builds an argument
 * string, writes an "is called" entry at Debug, and times the call it forwards to the target. It
 * then writes either the result with the elapsed milliseconds at Debug, or the exception at
 * Warning before rethrowing it. The constructor is the only place state is set: a logger and five
 * readonly references to the same target. Since nothing is cached or changed, the target's return
 * values and exceptions reach callers as they are.
 */
#pragma warning disable
namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Product
{
    using Eldeza.Collaboration.Core.Operations;
    using Eldeza.Collaboration.Merge.Data.Operations;
    using Eldeza.Collaboration.Merge.Data.Providers;
    using Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType;
    using Eldeza.ModelsRepository.Connection;
    using Eldeza.ModelsRepository.DataProvider;
    using global::Eldeza.Core.Container;
    using global::Eldeza.ModelsRepository.DataProvider;
    using Prisarix.Common.Logging;
    
    /// <summary>
    /// Generated class for the interception of calls of <see cref="ConcurrentProductInstancesCollectionOperationDataProvider">ConcurrentProductInstancesCollectionOperationDataProvider</see> class.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    internal sealed class CallLoggerForConcurrentProductInstancesCollectionOperationDataProvider : IConcurrentDataProviderForOperationOnProductSpecificReferenceCollectionField, IConcurrentDataProviderForOperationOnSpecificReferenceCollectionField, IConcurrentDataProviderForSpecificOperationOnSpecificDataField<AddReferenceIdToCollectionOperation, AddReferenceIdToCollectionOperationData, DataReferenceCollectionFieldId>, IConcurrentDataFieldIdProvider<DataReferenceCollectionFieldId>, IConcurrentDataProviderForSpecificOperationOnSpecificDataField<RemoveReferenceIdFromCollectionOperation, RemoveReferenceIdFromCollectionOperationData, DataReferenceCollectionFieldId>
    {
        /// <summary>
        /// Member field that stores reference to <see cref="IConcurrentDataFieldIdProvider{TField}">IConcurrentDataFieldIdProvider{DataReferenceCollectionFieldId}</see> instance.
        /// </summary>
        private readonly global::Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataFieldIdProvider<global::Eldeza.ModelsRepository.DataProvider.DataReferenceCollectionFieldId> __item0;
        /// <summary>
        /// Member field that stores reference to <see cref="IConcurrentDataProviderForOperationOnProductSpecificReferenceCollectionField">IConcurrentDataProviderForOperationOnProductSpecificReferenceCollectionField</see> instance.
        /// </summary>
        private readonly global::Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Product.IConcurrentDataProviderForOperationOnProductSpecificReferenceCollectionField __item1;
        /// <summary>
        /// Member field that stores reference to <see cref="IConcurrentDataProviderForOperationOnSpecificReferenceCollectionField">IConcurrentDataProviderForOperationOnSpecificReferenceCollectionField</see> instance.
        /// </summary>
        private readonly global::Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataProviderForOperationOnSpecificReferenceCollectionField __item2;
        /// <summary>
        /// Member field that stores reference to <see cref="IConcurrentDataProviderForSpecificOperationOnSpecificDataField{TOperation, TResult, TField}">IConcurrentDataProviderForSpecificOperationOnSpecificDataField{AddReferenceIdToCollectionOperation, AddReferenceIdToCollectionOperationData, DataReferenceCollectionFieldId}</see> instance.
        /// </summary>
        private readonly global::Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataProviderForSpecificOperationOnSpecificDataField<global::Eldeza.Collaboration.Core.Operations.AddReferenceIdToCollectionOperation, Eldeza.Collaboration.Merge.Data.Operations.AddReferenceIdToCollectionOperationData, Eldeza.ModelsRepository.DataProvider.DataReferenceCollectionFieldId> __item3;
        /// <summary>
        /// Member field that stores reference to <see cref="IConcurrentDataProviderForSpecificOperationOnSpecificDataField{TOperation, TResult, TField}">IConcurrentDataProviderForSpecificOperationOnSpecificDataField{RemoveReferenceIdFromCollectionOperation, RemoveReferenceIdFromCollectionOperationData, DataReferenceCollectionFieldId}</see> instance.
        /// </summary>
        private readonly global::Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataProviderForSpecificOperationOnSpecificDataField<global::Eldeza.Collaboration.Core.Operations.RemoveReferenceIdFromCollectionOperation, Eldeza.Collaboration.Merge.Data.Operations.RemoveReferenceIdFromCollectionOperationData, Eldeza.ModelsRepository.DataProvider.DataReferenceCollectionFieldId> __item4;
        /// <summary><see cref="Prisarix.Common.Logging.ILogger" /> instance to which logging should be performed.</summary>
        private readonly Prisarix.Common.Logging.ILogger _logger;
        /// <summary>
        /// Initialize new instance of <see cref="CallLoggerForConcurrentProductInstancesCollectionOperationDataProvider" />.
        /// </summary>
        /// <param name="__value">Instance of target object.</param>
        /// <param name="logger">
        /// <see cref="Prisarix.Common.Logging.ILogger" /> instance to which logging should be performed.
        /// </param>
        /// <exception cref="global::System.ArgumentNullException">
        /// Thrown when <paramref name="__value" /> or <paramref name="logger" /> is <see langword="null" />.
        /// </exception>
        internal CallLoggerForConcurrentProductInstancesCollectionOperationDataProvider(
            object __value,
            global::Prisarix.Common.Logging.ILogger logger)
        {
            // The target and the logger are both checked for null before any assignment, so a
            // failed check leaves no field set, and the parameter name is passed along for the
            // error.
            global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            // The same object is stored five times, each time cast to a different interface. An
            // explicit cast throws InvalidCastException when the interface is missing, so passing
            // an object that lacks any of them fails at construction rather than on a later call.
            __item0 = (global::Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataFieldIdProvider<global::Eldeza.ModelsRepository.DataProvider.DataReferenceCollectionFieldId>)__value;
            __item1 = (global::Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Product.IConcurrentDataProviderForOperationOnProductSpecificReferenceCollectionField)__value;
            __item2 = (global::Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataProviderForOperationOnSpecificReferenceCollectionField)__value;
            // __item3 and __item4 close the same generic interface over the add and remove
            // operation types. The compiler picks a GetData overload from the static type of the
            // operation argument, and that overload decides which of the two fields is used.
            __item3 = (global::Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataProviderForSpecificOperationOnSpecificDataField<global::Eldeza.Collaboration.Core.Operations.AddReferenceIdToCollectionOperation, Eldeza.Collaboration.Merge.Data.Operations.AddReferenceIdToCollectionOperationData, Eldeza.ModelsRepository.DataProvider.DataReferenceCollectionFieldId>)__value;
            __item4 = (global::Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataProviderForSpecificOperationOnSpecificDataField<global::Eldeza.Collaboration.Core.Operations.RemoveReferenceIdFromCollectionOperation, Eldeza.Collaboration.Merge.Data.Operations.RemoveReferenceIdFromCollectionOperationData, Eldeza.ModelsRepository.DataProvider.DataReferenceCollectionFieldId>)__value;
        }
    
        /// <summary>
        /// Wraps call to <see cref="Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataProviderForSpecificOperationOnSpecificDataField{TOperation, TResult, TField}.GetData(TOperation, IMergeRepositoryReadAccess)">IConcurrentDataProviderForSpecificOperationOnSpecificDataField(AddReferenceIdToCollectionOperation, AddReferenceIdToCollectionOperationData, DataReferenceCollectionFieldId).GetData(AddReferenceIdToCollectionOperation, IMergeRepositoryReadAccess)</see> method with logging.
        /// </summary>
        /// <param name="operation">Operation to merge.</param>
        /// <param name="readAccess">Interface for reading merge repository.</param>
        /// <returns>
        /// Merge data from <paramref name="operation" />, that can be accessed via <paramref name="readAccess" />.
        /// </returns>
        public global::Eldeza.Collaboration.Merge.Data.Operations.AddReferenceIdToCollectionOperationData GetData(global::Eldeza.Collaboration.Core.Operations.AddReferenceIdToCollectionOperation operation, global::Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess)
        {
            // The log names the target's class and method rather than this proxy. The remove
            // overload writes the identical string, so its entries can be told apart from add
            // entries only by the operation type shown in Arguments.
            const string __methodName = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Product.ConcurrentProductInstancesCollectionOperationDataProvider.GetData";
            var __arguments = new global::System.Text.StringBuilder();
            // Each argument becomes its type name, parameter name, equals sign and interpolated
            // value, with a space after it. A null value interpolates to nothing, so the entry
            // reads "readAccess = " followed only by the trailing space.
            __arguments.Append($"Eldeza.Collaboration.Core.Operations.AddReferenceIdToCollectionOperation {nameof(operation)} = {operation} ");
            __arguments.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess {nameof(readAccess)} = {readAccess} ");
            // Logging happens before the stopwatch starts, which keeps the cost of this entry out
            // of the measured time.
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            var __stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Both arguments are forwarded as received; any validation of them is up to the
                // target.
                var __result = __item3.GetData(operation, readAccess);
                // Stopping the timer first means writing the result entry is not part of the
                // reported time. Because ElapsedMilliseconds is a whole number, a call taking,
                // say, 0.4 ms is reported as 0 ms.
                __stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopWatch.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception __exception)
            {
                // The failure entry carries no elapsed time, and the stopwatch is left running. It
                // is written at Warning, a different level from the Debug entries around it, so
                // failures are recorded at a separate level from normal calls.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                // throw with no operand rethrows the caught exception with its original stack
                // trace intact, so the proxy observes the failure without changing it.
                throw;
            }
        }
    
        /// <summary>
        /// Wraps call to <see cref="Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataProviderForSpecificOperationOnSpecificDataField{TOperation, TResult, TField}.GetData(TOperation, IMergeRepositoryReadAccess)">IConcurrentDataProviderForSpecificOperationOnSpecificDataField(RemoveReferenceIdFromCollectionOperation, RemoveReferenceIdFromCollectionOperationData, DataReferenceCollectionFieldId).GetData(RemoveReferenceIdFromCollectionOperation, IMergeRepositoryReadAccess)</see> method with logging.
        /// </summary>
        /// <param name="operation">Operation to merge.</param>
        /// <param name="readAccess">Interface for reading merge repository.</param>
        /// <returns>
        /// Merge data from <paramref name="operation" />, that can be accessed via <paramref name="readAccess" />.
        /// </returns>
        public global::Eldeza.Collaboration.Merge.Data.Operations.RemoveReferenceIdFromCollectionOperationData GetData(global::Eldeza.Collaboration.Core.Operations.RemoveReferenceIdFromCollectionOperation operation, global::Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess)
        {
            // The text matches the add overload exactly, so only the
            // RemoveReferenceIdFromCollectionOperation type in Arguments distinguishes this call
            // in the log.
            const string __methodName = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Product.ConcurrentProductInstancesCollectionOperationDataProvider.GetData";
            var __arguments = new global::System.Text.StringBuilder();
            // The argument string uses the same format as the add overload and likewise ends with
            // a trailing space.
            __arguments.Append($"Eldeza.Collaboration.Core.Operations.RemoveReferenceIdFromCollectionOperation {nameof(operation)} = {operation} ");
            __arguments.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess {nameof(readAccess)} = {readAccess} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            var __stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The call is forwarded through __item4, the remove form of the generic interface,
                // which refers to the same object as __item3.
                var __result = __item4.GetData(operation, readAccess);
                __stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopWatch.ElapsedMilliseconds);
                // The target's result is returned as is; the Debug entry only formats it for the
                // message.
                return __result;
            }
            catch (global::System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
    
        /// <summary>
        /// Wraps call to <see cref="Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType.IConcurrentDataFieldIdProvider{TField}.FieldId" /> member with logging.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataProvider.DataReferenceCollectionFieldId FieldId
        {
            // Every read of the property repeats the log, time and forward steps, so reading
            // FieldId in a loop writes two entries per read.
            get
            {
                // .NET names a property getter get_ followed by the property name, so this entry
                // shows a FieldId read rather than a method call.
                const string __methodName = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Product.ConcurrentProductInstancesCollectionOperationDataProvider.get_FieldId";
                // The builder stays empty because the getter has no parameters, so Arguments is
                // logged as an empty string.
                var __arguments = new global::System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
                var __stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Read through __item0 each time with no caching, so the caller gets whatever
                    // the target returns on that read.
                    var __result = __item0.FieldId;
                    __stopWatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopWatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (global::System.Exception __exception)
                {
                    // Exceptions from the getter are logged at Warning and rethrown exactly as in
                    // the GetData methods, without an elapsed time.
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }
    }
}
#pragma warning restore
