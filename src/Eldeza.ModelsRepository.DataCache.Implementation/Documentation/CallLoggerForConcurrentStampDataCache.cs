/*
 * Wraps one object that implements several concurrent stamp data cache interfaces and passes each
 * method and property call on to it. Before each call it writes a debug log entry with the member
 * name and its argument text, and after the call another one with the return value, if there is
 * one, and the elapsed milliseconds. A failing call is logged as a warning and rethrown unchanged.
 * The constructor casts the single wrapped object to each interface, and the
 * DataCacheEntryRequested event is relayed from the wrapped object to handlers registered on this
 * wrapper.
 */
#pragma warning disable
using System;
using System.Diagnostics;
using System.Text;
using System.Collections.Immutable;
using System.Linq;
using W = System.Collections.Generic;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;
using Prisarix.Common.Guard;
namespace Eldeza.ModelsRepository.DataCache.Implementation.Documentation
{
    /// <summary>
    /// InterceptorProxyClassAttribute tags the class for the interceptor library.
    /// DebuggerStepThroughAttribute makes the debugger step over these members rather than into
    /// them, so stepping lands in the wrapped object's code.
    /// </summary>
    [Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    internal sealed class CallLoggerForConcurrentStampDataCache : IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.Documentation.IStampData>, Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<Eldeza.ModelsRepository.DataCache.Documentation.IStampData>, Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<Eldeza.ModelsRepository.DataCache.Documentation.IStampData>, Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase, Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache, Eldeza.ModelsRepository.DataCache.IConcurrentDataCache
    {
        /// <summary>
        /// These six fields are views of one and the same wrapped object, one per implemented
        /// interface, all assigned from the constructor's single argument. They are readonly, so
        /// every member forwards to the same target for the wrapper's lifetime.
        /// </summary>
        private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;
        private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<Eldeza.ModelsRepository.DataCache.Documentation.IStampData> __item1;
        private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;
        private readonly IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.Documentation.IStampData> __item3;
        private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<Eldeza.ModelsRepository.DataCache.Documentation.IStampData> __item4;
        private readonly Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;
        /// <summary>
        /// Receives a Debug entry when a member is called and when it returns, and a Warning entry
        /// when the forwarded call throws.
        /// </summary>
        private readonly Prisarix.Common.Logging.ILogger _logger;
        /// <summary>
        /// Backing event for handlers registered on the wrapper; only the relay method below raises
        /// it.
        /// </summary>
        private event Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
        /// <summary>
        /// The accessors change only the wrapper's own backing event and never pass the handler to
        /// the wrapped object. Handlers therefore receive events through the single relay
        /// subscription made in the constructor.
        /// </summary>
        event Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.Documentation.IStampData>.DataCacheEntryRequested
        {
            add
            {
                // The logged name uses the ConcurrentStampDataCache type name with the add_
                // accessor prefix, not this class's name.
                string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentStampDataCache.add_DataCacheEntryRequested";
                StringBuilder arguments = new StringBuilder();
                // A null handler interpolates as empty text, giving an argument string that ends
                // in "value = " followed by a space.
                arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                // The stopwatch starts after the entry log is written, so the logged time excludes
                // the cost of building and logging the arguments.
                Stopwatch stopwatch = Stopwatch.StartNew();
                try
                {
                    // Combining a null value leaves the handler list unchanged, so registering
                    // null has no effect beyond the log entries.
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                }
                catch(Exception exception)
                {
                    // The failure is logged at Warning level, and the bare throw then rethrows the
                    // same exception with its original stack trace, so callers see it as if no
                    // wrapper were present.
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
            remove
            {
                string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentStampDataCache.remove_DataCacheEntryRequested";
                StringBuilder arguments = new StringBuilder();
                arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                Stopwatch stopwatch = Stopwatch.StartNew();
                try
                {
                    // Removing a handler that was never added leaves the list unchanged and does
                    // not throw.
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                }
                catch(Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
        }
        /// <summary>
        /// Called by the wrapped object whenever it raises DataCacheEntryRequested. The
        /// null-conditional Invoke does nothing while no handler is registered on the wrapper. An
        /// exception from a handler goes back to the wrapped object's raising code and is not
        /// logged here.
        /// </summary>
        private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventArgs eventArgs)
        {
            Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
        }
        /// <summary>
        /// Both arguments are checked for null before use. Each cast throws InvalidCastException if
        /// the object lacks that interface, so construction fails before the event subscription is
        /// made. The subscription gives the wrapped object a reference to this wrapper, and this
        /// class never removes it.
        /// </summary>
        internal CallLoggerForConcurrentStampDataCache(object __value, Prisarix.Common.Logging.ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, "__value");
            Guard.ThrowIf.Argument.IsNull(logger, "logger");
            _logger = logger;
            __item0 = (Eldeza.ModelsRepository.DataCache.IConcurrentDataCache) __value;
            __item1 = (Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<Eldeza.ModelsRepository.DataCache.Documentation.IStampData>) __value;
            __item2 = (Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase) __value;
            __item3 = (IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.Documentation.IStampData>) __value;
            __item4 = (Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<Eldeza.ModelsRepository.DataCache.Documentation.IStampData>) __value;
            __item5 = (Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache) __value;
            // The subscription goes through __item3 because the event is declared on
            // IConcurrentDataCacheInternal. It comes after all casts, so a failed cast leaves no
            // handler attached.
            __item3.DataCacheEntryRequested += new Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler(Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested);
        }
        /// <summary>
        /// Explicit implementation reached only through an IConcurrentDataCache reference. It
        /// returns the non-generic entry type and forwards through __item0. It logs the same method
        /// name and argument text as the public generic overload, so the two cannot be told apart
        /// in the log.
        /// </summary>
        Eldeza.ModelsRepository.DataCache.IDataCacheEntry Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(Eldeza.ModelsRepository.DataProvider.InstanceId @instanceId)
        {
            string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentStampDataCache.GetCacheEntryOrNull";
            StringBuilder arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                // The result is logged as returned, so a null entry appears in the return entry as
                // a null value.
                var __result = __item0.GetCacheEntryOrNull(@instanceId);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch(Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// Public overload returning the typed entry, forwarded through __item1.
        /// </summary>
        public Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.IStampData> GetCacheEntryOrNull(Eldeza.ModelsRepository.DataProvider.InstanceId @instanceId)
        {
            string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentStampDataCache.GetCacheEntryOrNull";
            StringBuilder arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                var __result = __item1.GetCacheEntryOrNull(@instanceId);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch(Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// Forwarded through __item2; the boolean result appears in the return log entry.
        /// </summary>
        public System.Boolean ContainsDataEntry(Eldeza.ModelsRepository.DataProvider.InstanceId @instanceId)
        {
            string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentStampDataCache.ContainsDataEntry";
            StringBuilder arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                var __result = __item2.ContainsDataEntry(@instanceId);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch(Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// Forwarded through __item3. There is no result, so the success entry carries only the
        /// elapsed time.
        /// </summary>
        public void EnsureCacheEntryCreated(Eldeza.ModelsRepository.DataProvider.InstanceId @id)
        {
            string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentStampDataCache.EnsureCacheEntryCreated";
            StringBuilder arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                __item3.EnsureCacheEntryCreated(@id);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch(Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// Both arguments go into one Arguments string, for example "…InstanceId id = 5 …IStampData
        /// dataCache = X " with a trailing space. The text comes from each value's ToString at call
        /// time, before the data is pushed.
        /// </summary>
        public Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.IStampData> PushData(Eldeza.ModelsRepository.DataProvider.InstanceId @id, Eldeza.ModelsRepository.DataCache.Documentation.IStampData @dataCache)
        {
            string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentStampDataCache.PushData";
            StringBuilder arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            arguments.Append($"Eldeza.ModelsRepository.DataCache.Documentation.IStampData dataCache = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                // The entry returned by the wrapped cache is passed back unchanged after being
                // logged.
                var __result = __item3.PushData(@id, @dataCache);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch(Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// Forwarded through __item3. The entry and the data are both formatted into the argument
        /// text before the update runs.
        /// </summary>
        public void UpdateData(Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.IStampData> @entry, Eldeza.ModelsRepository.DataCache.Documentation.IStampData @dataCache)
        {
            string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentStampDataCache.UpdateData";
            StringBuilder arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.IStampData> entry = {entry} ");
            arguments.Append($"Eldeza.ModelsRepository.DataCache.Documentation.IStampData dataCache = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                __item3.UpdateData(@entry, @dataCache);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch(Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// This overload and the InstanceId overload below log the same method name. Only the type
        /// prefix in the argument text shows which one was called.
        /// </summary>
        public void ClearData(Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.IStampData> @entry)
        {
            string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentStampDataCache.ClearData";
            StringBuilder arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.IStampData> entry = {entry} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                __item3.ClearData(@entry);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch(Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// Clears by id rather than by entry, again forwarded through __item3.
        /// </summary>
        public void ClearData(Eldeza.ModelsRepository.DataProvider.InstanceId @id)
        {
            string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentStampDataCache.ClearData";
            StringBuilder arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                __item3.ClearData(@id);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch(Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// The generic call context type is passed on explicitly. The elapsed time covers
        /// everything the wrapped call does before it returns, including any handler invocations it
        /// makes.
        /// </summary>
        public void ForeachDataBasedOn<TCallContext>(Eldeza.ModelsRepository.DataProvider.InstanceId @instanceId, System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.IStampData>> @handler, TCallContext @callContext)
        {
            string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentStampDataCache.ForeachDataBasedOn";
            StringBuilder arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            // A delegate does not override ToString, so the handler appears in the log as its
            // delegate type name, not as the target method.
            arguments.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.IStampData>> handler = {handler} ");
            // typeof(TCallContext) puts the actual type argument of this call into the log text,
            // because the declared type cannot be written literally here.
            arguments.Append($"{typeof(TCallContext)} callContext = {callContext} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                __item3.ForeachDataBasedOn<TCallContext>(@instanceId, @handler, @callContext);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch(Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// Forwarded through __item4, the view of the creation interface. The returned entry is
        /// logged and passed back unchanged.
        /// </summary>
        public Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.IStampData> GetOrAddDataCacheEntry(Eldeza.ModelsRepository.DataProvider.InstanceId @instanceId)
        {
            string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentStampDataCache.GetOrAddDataCacheEntry";
            StringBuilder arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                var __result = __item4.GetOrAddDataCacheEntry(@instanceId);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch(Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// Read-only property forwarded through __item2; each read is logged like a method call
        /// under the get_DataId name.
        /// </summary>
        public System.Type DataId
        {
            get
            {
                string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentStampDataCache.get_DataId";
                StringBuilder arguments = new StringBuilder();
                // The getter has no parameters, so the Arguments placeholder receives an empty
                // string.
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                Stopwatch stopwatch = Stopwatch.StartNew();
                try
                {
                    var __result = __item2.DataId;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopwatch.ElapsedMilliseconds);
                    return __result;
                }
                catch(Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
        }
    }
}
