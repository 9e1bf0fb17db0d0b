/*
 * Wraps one data-provider object and logs every call made through the six operation-specific
 * GetData overloads and the HandledDataTypes getter. The constructor casts the single wrapped
 * object to each interface the class exposes and keeps each view in its own field, so every member
 * forwards to the same instance. Each member follows one pattern. It logs a Debug entry with the
 * method name and formatted arguments, starts a stopwatch, calls the wrapped member, then logs the
 * result with elapsed milliseconds and returns it unchanged. Any exception is logged as a Warning
 * and rethrown, so callers see the same outcome as calling the wrapped object directly.
 */
using System.Diagnostics;
using System.Text;
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;
using Prisarix.Common.Guard;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Family.Custom
{
    
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these forwarding bodies, so stepping into a
    /// call lands in the wrapped implementation. The class implements the specific-operation
    /// interface six times, each closed over a different operation and data pair. Callers reach the
    /// right GetData overload through the static type of the operation they pass.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentCustomFamilyOperationsDataProvider 
        : global::Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.IConcurrentDataProviderForOperationsOnSpecificDataType,IConcurrentDataProviderForSpecificOperationOnSpecificDataType
            <global::Eldeza.Collaboration.Core.Operations.NewInstanceOperation, global::Eldeza.Collaboration.Merge.Data.Operations.NewInstanceOperationData>, global::Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.IConcurrentDataProviderForSpecificOperationOnSpecificDataType
            <global::Eldeza.Collaboration.Core.Operations.SetValueOperation, global::Eldeza.Collaboration.Merge.Data.Operations.SetValueOperationData>, global::Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.IConcurrentDataProviderForSpecificOperationOnSpecificDataType
            <global::Eldeza.Collaboration.Core.Operations.SetReferenceIdOperation, global::Eldeza.Collaboration.Merge.Data.Operations.SetReferenceIdOperationData>, global::Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.IConcurrentDataProviderForSpecificOperationOnSpecificDataType
            <global::Eldeza.Collaboration.Core.Operations.SetInstanceValueOpenedOperation, global::Eldeza.Collaboration.Merge.Data.Operations.SetInstanceValueOpenedOperationData>, global::Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.IConcurrentDataProviderForSpecificOperationOnSpecificDataType
            <global::Eldeza.Collaboration.Core.Operations.SetInstanceValueOperation, global::Eldeza.Collaboration.Merge.Data.Operations.SetInstanceValueOperationData>, global::Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.IConcurrentDataProviderForSpecificOperationOnSpecificDataType
            <global::Eldeza.Collaboration.Core.Operations.ClearInstanceValueOperation, global::Eldeza.Collaboration.Merge.Data.Operations.ClearInstanceValueOperationData>
    {
        // The wrapped object viewed as the data-type-level interface, read only by
        // HandledDataTypes. Every __item field refers to the same instance, cast once in the
        // constructor.
        private readonly global::Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.IConcurrentDataProviderForOperationsOnSpecificDataType __item0;
        // Each of __item1 to __item6 is the wrapped object seen through one closed generic
        // interface, one per operation type, so each GetData overload forwards without casting on
        // every call.
        private readonly global::Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.IConcurrentDataProviderForSpecificOperationOnSpecificDataType<Eldeza.Collaboration.Core.Operations.ClearInstanceValueOperation, Eldeza.Collaboration.Merge.Data.Operations.ClearInstanceValueOperationData> __item1;
        private readonly global::Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.IConcurrentDataProviderForSpecificOperationOnSpecificDataType<Eldeza.Collaboration.Core.Operations.NewInstanceOperation, Eldeza.Collaboration.Merge.Data.Operations.NewInstanceOperationData> __item2;
        private readonly global::Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.IConcurrentDataProviderForSpecificOperationOnSpecificDataType<Eldeza.Collaboration.Core.Operations.SetInstanceValueOpenedOperation, Eldeza.Collaboration.Merge.Data.Operations.SetInstanceValueOpenedOperationData> __item3;
        private readonly global::Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.IConcurrentDataProviderForSpecificOperationOnSpecificDataType<Eldeza.Collaboration.Core.Operations.SetInstanceValueOperation, Eldeza.Collaboration.Merge.Data.Operations.SetInstanceValueOperationData> __item4;
        private readonly global::Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.IConcurrentDataProviderForSpecificOperationOnSpecificDataType<Eldeza.Collaboration.Core.Operations.SetReferenceIdOperation, Eldeza.Collaboration.Merge.Data.Operations.SetReferenceIdOperationData> __item5;
        private readonly global::Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.IConcurrentDataProviderForSpecificOperationOnSpecificDataType<Eldeza.Collaboration.Core.Operations.SetValueOperation, Eldeza.Collaboration.Merge.Data.Operations.SetValueOperationData> __item6;
        // Receives the Debug entries for calls and returns and the Warning entries for exceptions.
        private readonly global::Prisarix.Common.Logging.ILogger _logger;
        // Takes the wrapped provider as object so one parameter serves all seven interfaces. The
        // object has to implement every one of them, because each cast below runs here rather than
        // on first use.
        internal CallLoggerForConcurrentCustomFamilyOperationsDataProvider(object __value,global::Prisarix.Common.Logging.ILogger logger)
        {
            // Both arguments are checked before any cast. Casting a null reference succeeds, so
            // without these checks every field would hold null and the failure would surface only
            // at the first forwarded call.
            Guard.ThrowIf.Argument.IsNull(__value, "__value");
            Guard.ThrowIf.Argument.IsNull(logger, "logger");

            _logger = logger;
            // An explicit cast to an interface the object lacks throws InvalidCastException, so a
            // provider missing any one of the seven interfaces is rejected at construction.
            __item0 = (global::Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.IConcurrentDataProviderForOperationsOnSpecificDataType)__value;
            __item1 = (global::Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.IConcurrentDataProviderForSpecificOperationOnSpecificDataType<Eldeza.Collaboration.Core.Operations.ClearInstanceValueOperation, Eldeza.Collaboration.Merge.Data.Operations.ClearInstanceValueOperationData>)__value;
            __item2 = (global::Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.IConcurrentDataProviderForSpecificOperationOnSpecificDataType<Eldeza.Collaboration.Core.Operations.NewInstanceOperation, Eldeza.Collaboration.Merge.Data.Operations.NewInstanceOperationData>)__value;
            __item3 = (global::Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.IConcurrentDataProviderForSpecificOperationOnSpecificDataType<Eldeza.Collaboration.Core.Operations.SetInstanceValueOpenedOperation, Eldeza.Collaboration.Merge.Data.Operations.SetInstanceValueOpenedOperationData>)__value;
            __item4 = (global::Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.IConcurrentDataProviderForSpecificOperationOnSpecificDataType<Eldeza.Collaboration.Core.Operations.SetInstanceValueOperation, Eldeza.Collaboration.Merge.Data.Operations.SetInstanceValueOperationData>)__value;
            __item5 = (global::Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.IConcurrentDataProviderForSpecificOperationOnSpecificDataType<Eldeza.Collaboration.Core.Operations.SetReferenceIdOperation, Eldeza.Collaboration.Merge.Data.Operations.SetReferenceIdOperationData>)__value;
            __item6 = (global::Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.IConcurrentDataProviderForSpecificOperationOnSpecificDataType<Eldeza.Collaboration.Core.Operations.SetValueOperation, Eldeza.Collaboration.Merge.Data.Operations.SetValueOperationData>)__value;
        }

        // Logs and forwards a ClearInstanceValueOperation to __item1 and returns whatever the
        // wrapped provider produced, with no caching or transformation added.
        public Eldeza.Collaboration.Merge.Data.Operations.ClearInstanceValueOperationData GetData(global::Eldeza.Collaboration.Core.Operations.ClearInstanceValueOperation operation,global::Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess)
        {
            // Names the wrapped provider's method rather than this proxy's, so log entries read as
            // calls to the wrapped class. All six overloads share this same string, so in the log
            // they are told apart only by the parameter type text written into Arguments.
            const string __methodName = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Family.Custom.ConcurrentCustomFamilyOperationsDataProvider.GetData";
            // Each argument is appended as its declared type, name and interpolated value.
            // Interpolation calls ToString on the value, and a null argument yields empty text
            // after the equals sign rather than an error.
            var __arguments = new StringBuilder();
            __arguments.Append($"Eldeza.Collaboration.Core.Operations.ClearInstanceValueOperation operation = {operation} ");
            __arguments.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
            // The call entry is written before timing starts, so building and logging the argument
            // text is not counted in the elapsed time.
            _logger.Debug("{MethodName} is called {Arguments}",__methodName,__arguments.ToString());
            var __stopWatch = Stopwatch.StartNew();
            try
            {
                // Only this call sits between StartNew and Stop, so the reported milliseconds
                // cover the wrapped provider's work alone.
                var __result = __item1.GetData(operation,readAccess);
                __stopWatch.Stop();
                // ElapsedMilliseconds is a whole number of milliseconds, so short calls are
                // truncated; for example, a wrapped call taking 0.8 ms is logged as 0 ms.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",__methodName, __result,__stopWatch.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception e)
            {
                // On failure no elapsed time is logged and the stopwatch is left running. The
                // exception object itself is passed to the logger as the second template value.
                _logger.Warning("{MethodName} throws {@Exception}",__methodName, e);
                // A bare throw rethrows the original exception with its stack trace intact, so
                // callers handle the same exception they would get from the wrapped provider.
                throw;
            }
        }
        // Same logging, timing and rethrow steps as above, forwarding a NewInstanceOperation.
        public Eldeza.Collaboration.Merge.Data.Operations.NewInstanceOperationData GetData(global::Eldeza.Collaboration.Core.Operations.NewInstanceOperation operation,global::Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess)
        {
            const string __methodName = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Family.Custom.ConcurrentCustomFamilyOperationsDataProvider.GetData";
            var __arguments = new StringBuilder();
            __arguments.Append($"Eldeza.Collaboration.Core.Operations.NewInstanceOperation operation = {operation} ");
            __arguments.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
            _logger.Debug("{MethodName} is called {Arguments}",__methodName,__arguments.ToString());
            var __stopWatch = Stopwatch.StartNew();
            try
            {
                // __item2 is the only field whose GetData accepts a NewInstanceOperation, so this
                // forwarding target is fixed by the types; pointing the call at another field
                // fails to compile.
                var __result = __item2.GetData(operation,readAccess);
                __stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",__methodName, __result,__stopWatch.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception e)
            {
                _logger.Warning("{MethodName} throws {@Exception}",__methodName, e);
                throw;
            }
        }
        // Forwards a SetInstanceValueOpenedOperation to __item3 with the same logging, timing and
        // rethrow steps.
        public Eldeza.Collaboration.Merge.Data.Operations.SetInstanceValueOpenedOperationData GetData(global::Eldeza.Collaboration.Core.Operations.SetInstanceValueOpenedOperation operation,global::Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess)
        {
            const string __methodName = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Family.Custom.ConcurrentCustomFamilyOperationsDataProvider.GetData";
            var __arguments = new StringBuilder();
            __arguments.Append($"Eldeza.Collaboration.Core.Operations.SetInstanceValueOpenedOperation operation = {operation} ");
            __arguments.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
            _logger.Debug("{MethodName} is called {Arguments}",__methodName,__arguments.ToString());
            var __stopWatch = Stopwatch.StartNew();
            try
            {
                var __result = __item3.GetData(operation,readAccess);
                __stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",__methodName, __result,__stopWatch.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception e)
            {
                _logger.Warning("{MethodName} throws {@Exception}",__methodName, e);
                throw;
            }
        }
        // Forwards a SetInstanceValueOperation to __item4 with the same logging, timing and
        // rethrow steps.
        public Eldeza.Collaboration.Merge.Data.Operations.SetInstanceValueOperationData GetData(global::Eldeza.Collaboration.Core.Operations.SetInstanceValueOperation operation,global::Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess)
        {
            const string __methodName = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Family.Custom.ConcurrentCustomFamilyOperationsDataProvider.GetData";
            var __arguments = new StringBuilder();
            __arguments.Append($"Eldeza.Collaboration.Core.Operations.SetInstanceValueOperation operation = {operation} ");
            __arguments.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
            _logger.Debug("{MethodName} is called {Arguments}",__methodName,__arguments.ToString());
            var __stopWatch = Stopwatch.StartNew();
            try
            {
                var __result = __item4.GetData(operation,readAccess);
                __stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",__methodName, __result,__stopWatch.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception e)
            {
                _logger.Warning("{MethodName} throws {@Exception}",__methodName, e);
                throw;
            }
        }
        // Forwards a SetReferenceIdOperation to __item5 with the same logging, timing and rethrow
        // steps.
        public Eldeza.Collaboration.Merge.Data.Operations.SetReferenceIdOperationData GetData(global::Eldeza.Collaboration.Core.Operations.SetReferenceIdOperation operation,global::Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess)
        {
            const string __methodName = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Family.Custom.ConcurrentCustomFamilyOperationsDataProvider.GetData";
            var __arguments = new StringBuilder();
            __arguments.Append($"Eldeza.Collaboration.Core.Operations.SetReferenceIdOperation operation = {operation} ");
            __arguments.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
            _logger.Debug("{MethodName} is called {Arguments}",__methodName,__arguments.ToString());
            var __stopWatch = Stopwatch.StartNew();
            try
            {
                var __result = __item5.GetData(operation,readAccess);
                __stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",__methodName, __result,__stopWatch.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception e)
            {
                _logger.Warning("{MethodName} throws {@Exception}",__methodName, e);
                throw;
            }
        }
        // Forwards a SetValueOperation to __item6 with the same logging, timing and rethrow steps.
        public Eldeza.Collaboration.Merge.Data.Operations.SetValueOperationData GetData(global::Eldeza.Collaboration.Core.Operations.SetValueOperation operation,global::Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess)
        {
            const string __methodName = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Family.Custom.ConcurrentCustomFamilyOperationsDataProvider.GetData";
            var __arguments = new StringBuilder();
            __arguments.Append($"Eldeza.Collaboration.Core.Operations.SetValueOperation operation = {operation} ");
            __arguments.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
            _logger.Debug("{MethodName} is called {Arguments}",__methodName,__arguments.ToString());
            var __stopWatch = Stopwatch.StartNew();
            try
            {
                var __result = __item6.GetData(operation,readAccess);
                __stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",__methodName, __result,__stopWatch.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception e)
            {
                _logger.Warning("{MethodName} throws {@Exception}",__methodName, e);
                throw;
            }
        }
        // Forwards the property read to __item0. The proxy stores no copy of the list, so every
        // read reaches the wrapped provider and writes its own pair of log entries.
        public global::System.Collections.Generic.IReadOnlyList<Eldeza.ModelsRepository.DataProvider.DataTypeId> HandledDataTypes
        {
            get
            {
                // The get_ prefix marks this entry as the property read rather than one of the
                // GetData methods.
                const string __methodName = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Family.Custom.ConcurrentCustomFamilyOperationsDataProvider.get_HandledDataTypes";
                // A getter takes no arguments, so the builder stays empty and the call entry logs
                // an empty Arguments value.
                var __arguments = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}",__methodName,__arguments.ToString());
                var __stopWatch = Stopwatch.StartNew();
                try
                {
                    var __result = __item0.HandledDataTypes;
                    __stopWatch.Stop();
                    // The list itself is passed as ReturnValue, so how its items appear in the
                    // entry depends on the logger's formatting of collections.
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",__methodName, __result,__stopWatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (global::System.Exception e)
                {
                    // Any exception from the wrapped getter is logged and rethrown unchanged, as
                    // in the GetData overloads.
                    _logger.Warning("{MethodName} throws {@Exception}",__methodName, e);
                    throw;
                }
            }
        }
    }
}
