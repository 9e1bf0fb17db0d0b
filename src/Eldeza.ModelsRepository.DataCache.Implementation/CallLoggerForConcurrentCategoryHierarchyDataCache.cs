/*
 * Wraps one concurrent cache object for CategoryHierarchy entries and logs every call that passes
 * through it, handing each member on unchanged to the wrapped object. Each member follows the same
 * path: build a text of its arguments, log it at Debug, start a Stopwatch, call the wrapped
 * object, then log the return value and elapsed milliseconds, or log a Warning and rethrow. The
 * wrapped object is reached through six interface-typed fields, and all six hold that same object.
 * The constructor must cast that object to all six interfaces, and it subscribes once to the
 * object's DataCacheEntryRequested event so that requests raised inside the wrapped cache reach
 * handlers attached through this wrapper. No cache data is kept here: the only state of the
 * wrapper's own is the logger and its event.
 */
using System;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    using System.Diagnostics;
    using System.Text;

    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these members, so stepping into a call
    /// lands in the wrapped cache rather than in the logging code.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [Eldeza.Interceptors.InterceptorProxyClass()]
    internal sealed class CallLoggerForConcurrentCategoryHierarchyDataCache : Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<Eldeza.ModelsRepository.BasicData.CategoryHierarchy>, Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<Eldeza.ModelsRepository.BasicData.CategoryHierarchy>, Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<Eldeza.ModelsRepository.BasicData.CategoryHierarchy>, Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase, Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache, Eldeza.ModelsRepository.DataCache.IConcurrentDataCache
    {
        /// <summary>
        /// Each __item field holds the same wrapped object seen through a different interface. A
        /// member forwards through the field whose interface declares it: ContainsDataEntry and
        /// DataId use __item2, for example, and the data-changing calls use __item3.
        /// </summary>
        private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;
        private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<Eldeza.ModelsRepository.BasicData.CategoryHierarchy> __item1;
        private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;
        private readonly Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<Eldeza.ModelsRepository.BasicData.CategoryHierarchy> __item3;
        private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<Eldeza.ModelsRepository.BasicData.CategoryHierarchy> __item4;
        private readonly Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;
        /// <summary>
        /// Shared by every member for both the Debug entries and the Warning entries.
        /// </summary>
        private readonly Prisarix.Common.Logging.ILogger _logger;
        
        /// <summary>
        /// Backing event for the wrapper's own DataCacheEntryRequested. It holds the handlers
        /// attached to this wrapper, not those attached directly to the wrapped cache.
        /// </summary>
        private event Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
        
        /// <summary>
        /// Explicit implementation, so callers reach it only through
        /// IConcurrentDataCacheInternal&lt;CategoryHierarchy&gt;. Adding and removing a handler are
        /// logged and timed like the other members.
        /// </summary>
        event Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<Eldeza.ModelsRepository.BasicData.CategoryHierarchy>.DataCacheEntryRequested
        {
            add
            {
                // The logged name is this fixed string, which names
                // ConcurrentCategoryHierarchyDataCache rather than this wrapper class, so log
                // entries read as calls on the cache itself.
                var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentCategoryHierarchyDataCache.add_DataCacheEntryRequested";
                var arguments = new StringBuilder();
                // The argument text is built before the Debug call, whatever level the logger
                // keeps, and the value is formatted by string interpolation. Anything thrown while
                // formatting escapes before the try block and gets no Warning entry.
                arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                // Timing starts after the call entry is logged and stops before the return entry
                // is logged, so the measured milliseconds cover only the forwarded work.
                var sw = Stopwatch.StartNew();
                try
                {
                    // Only this wrapper's handler list changes; the wrapped cache keeps the single
                    // relay attached in the constructor. Adding a null handler leaves the list as
                    // it was.
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                    sw.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
                }
                catch (Exception e)
                {
                    // A failure is logged at Warning with the exception as an argument, and no
                    // elapsed time is logged for it.
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                    // A bare throw rethrows the same exception with its original stack trace, so
                    // callers see the failure exactly as the wrapped call produced it.
                    throw;
                }
            }
            remove
            {
                // Same fixed-name logging as the add accessor, under the remove_ name.
                var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentCategoryHierarchyDataCache.remove_DataCacheEntryRequested";
                var arguments = new StringBuilder();
                arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                var sw = Stopwatch.StartNew();
                try
                {
                    // Removing a handler that was never added leaves the list unchanged and raises
                    // nothing.
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
                    sw.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
                }
                catch (Exception e)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                    throw;
                }
            }
        }
        
        /// <summary>
        /// Relay attached to the wrapped cache in the constructor. It passes the wrapped cache's
        /// event arguments object on to this wrapper's handlers and logs nothing itself.
        /// </summary>
        private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested (Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventArgs eventArgs)
        {
            // The null-conditional call makes a request with no handlers on the wrapper a no-op.
            // The delegate is read once, so a concurrent remove cannot null it between the check
            // and the call.
            Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
        }

        /// <summary>
        /// Takes the cache as object and casts it to each interface. The object must implement all
        /// six, or construction fails with InvalidCastException at the first cast that does not
        /// fit.
        /// </summary>
        internal CallLoggerForConcurrentCategoryHierarchyDataCache(object @__value, Prisarix.Common.Logging.ILogger logger)
        {
            // Both arguments go through Guard before any field is assigned.
            Guard.ThrowIf.Argument.IsNull<object>(@__value, "__value");
            Guard.ThrowIf.Argument.IsNull<Prisarix.Common.Logging.ILogger>(logger, "logger");
            _logger = logger;
            // The casts run in field order. An object lacking only IConcurrentSimpleDataCache, for
            // example, gets through five casts and fails at __item5.
            __item0 = (Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)@__value;
            __item1 = (Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<Eldeza.ModelsRepository.BasicData.CategoryHierarchy>)@__value;
            __item2 = (Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)@__value;
            __item3 = (Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<Eldeza.ModelsRepository.BasicData.CategoryHierarchy>)@__value;
            __item4 = (Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<Eldeza.ModelsRepository.BasicData.CategoryHierarchy>)@__value;
            __item5 = (Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)@__value;
            // Subscribing comes last, so a failed cast leaves the wrapped cache without this
            // wrapper's relay. Each wrapper built over the same cache attaches its own relay here.
            __item3.DataCacheEntryRequested += new Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler(Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested);
        }
        
        /// <summary>
        /// Explicit non-generic form, reached only through IConcurrentDataCache. It forwards
        /// through __item0 and returns the entry as the non-generic IDataCacheEntry.
        /// </summary>
        Eldeza.ModelsRepository.DataCache.IDataCacheEntry Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentCategoryHierarchyDataCache.GetCacheEntryOrNull";
            var arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var sw = Stopwatch.StartNew();
            try
            {
                // Whatever the wrapped cache returns, null included, is logged and returned as it
                // is.
                var ret = __item0.GetCacheEntryOrNull(instanceId);
                sw.Stop();
                // ReturnValue receives the entry object itself; how it is rendered is left to the
                // logger.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, ret, sw.ElapsedMilliseconds);
                return ret;
            }
            catch (Exception e)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                throw;
            }
        }
        
        /// <summary>
        /// Generic form, used by callers holding this class or
        /// IConcurrentDataCache&lt;CategoryHierarchy&gt;. It logs under the same method name as the
        /// non-generic form, so the two look alike in the log.
        /// </summary>
        public Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.BasicData.CategoryHierarchy> GetCacheEntryOrNull(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentCategoryHierarchyDataCache.GetCacheEntryOrNull";
            var arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var sw = Stopwatch.StartNew();
            try
            {
                // Forwards through __item1, so the result keeps its
                // IDataCacheEntry<CategoryHierarchy> type without a cast here.
                var ret = __item1.GetCacheEntryOrNull(instanceId);
                sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, ret, sw.ElapsedMilliseconds);
                return ret;
            }
            catch (Exception e)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                throw;
            }
        }
        
        /// <summary>
        /// Traced example: for an id whose text is 42 and a wrapped answer of true after 3 ms, this
        /// logs the call with "InstanceId instanceId = 42 ", then logs the return with true and 3,
        /// and returns true.
        /// </summary>
        public bool ContainsDataEntry(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentCategoryHierarchyDataCache.ContainsDataEntry";
            var arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var sw = Stopwatch.StartNew();
            try
            {
                // Read through __item2, the base interface that also supplies DataId.
                var ret = __item2.ContainsDataEntry(instanceId);
                sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, ret, sw.ElapsedMilliseconds);
                return ret;
            }
            catch (Exception e)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                throw;
            }
        }
        
        /// <summary>
        /// There is no return value, so the success entry carries only the elapsed time.
        /// </summary>
        public void EnsureCacheEntryCreated(Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentCategoryHierarchyDataCache.EnsureCacheEntryCreated";
            var arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var sw = Stopwatch.StartNew();
            try
            {
                // Goes through __item3, the internal interface, like the data-changing members
                // below.
                __item3.EnsureCacheEntryCreated(id);
                sw.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
            }
            catch (Exception e)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                throw;
            }
        }
        
        /// <summary>
        /// The argument text holds one segment per parameter, in declaration order (id, then
        /// dataCache), and each segment ends with a space.
        /// </summary>
        public Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.BasicData.CategoryHierarchy> PushData(Eldeza.ModelsRepository.DataProvider.InstanceId id, Eldeza.ModelsRepository.BasicData.CategoryHierarchy dataCache)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentCategoryHierarchyDataCache.PushData";
            var arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            // The hierarchy is formatted through its ToString on every call, before the push
            // happens.
            arguments.Append($"Eldeza.ModelsRepository.BasicData.CategoryHierarchy dataCache = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var sw = Stopwatch.StartNew();
            try
            {
                // The entry returned by the wrapped cache goes back to the caller unchanged.
                var ret = __item3.PushData(id, dataCache);
                sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, ret, sw.ElapsedMilliseconds);
                return ret;
            }
            catch (Exception e)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                throw;
            }
        }
        
        /// <summary>
        /// Passes the entry and the new data to __item3 in the same order. This wrapper does not
        /// check that the entry came from the wrapped cache.
        /// </summary>
        public void UpdateData(Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.BasicData.CategoryHierarchy> entry, Eldeza.ModelsRepository.BasicData.CategoryHierarchy dataCache)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentCategoryHierarchyDataCache.UpdateData";
            var arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.BasicData.CategoryHierarchy> entry = {entry} ");
            arguments.Append($"Eldeza.ModelsRepository.BasicData.CategoryHierarchy dataCache = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var sw = Stopwatch.StartNew();
            try
            {
                __item3.UpdateData(entry, dataCache);
                sw.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
            }
            catch (Exception e)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                throw;
            }
        }
        
        /// <summary>
        /// Both ClearData overloads log the same method name. Only the argument text tells them
        /// apart: this one shows an entry, the other an id.
        /// </summary>
        public void ClearData(Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.BasicData.CategoryHierarchy> entry)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentCategoryHierarchyDataCache.ClearData";
            var arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.BasicData.CategoryHierarchy> entry = {entry} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var sw = Stopwatch.StartNew();
            try
            {
                __item3.ClearData(entry);
                sw.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
            }
            catch (Exception e)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                throw;
            }
        }
        
        /// <summary>
        /// Clears by id through the same __item3 field, logged under the shared ClearData name.
        /// </summary>
        public void ClearData(Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentCategoryHierarchyDataCache.ClearData";
            var arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var sw = Stopwatch.StartNew();
            try
            {
                __item3.ClearData(id);
                sw.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
            }
            catch (Exception e)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                throw;
            }
        }
        
        /// <summary>
        /// The handler and the call context are passed on untouched. The elapsed time covers the
        /// whole wrapped call, including any handler invocations it makes before returning.
        /// </summary>
        public void ForeachDataBasedOn<TCallContext>(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.BasicData.CategoryHierarchy>> handler, TCallContext callContext)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentCategoryHierarchyDataCache.ForeachDataBasedOn";
            var arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            arguments.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.BasicData.CategoryHierarchy>> handler = {handler} ");
            // typeof(TCallContext) prints the type chosen for this call. With TCallContext as int
            // and a context of 5, for example, the segment reads "System.Int32 callContext = 5 ".
            arguments.Append($"{typeof(TCallContext)} callContext = {callContext} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var sw = Stopwatch.StartNew();
            try
            {
                // The explicit type argument keeps the same TCallContext for the wrapped call.
                __item3.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);
                sw.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
            }
            catch (Exception e)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                throw;
            }
        }
        
        /// <summary>
        /// Forwards through __item4, the creation interface; the returned entry is logged and
        /// returned unchanged.
        /// </summary>
        public Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.BasicData.CategoryHierarchy> GetOrAddDataCacheEntry(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentCategoryHierarchyDataCache.GetOrAddDataCacheEntry";
            var arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var sw = Stopwatch.StartNew();
            try
            {
                var ret = __item4.GetOrAddDataCacheEntry(instanceId);
                sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, ret, sw.ElapsedMilliseconds);
                return ret;
            }
            catch (Exception e)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                throw;
            }
        }
        
        /// <summary>
        /// The property getter is wrapped the same way as the methods and is logged under
        /// get_DataId.
        /// </summary>
        public System.Type DataId
        {
		    get
            {
                var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentCategoryHierarchyDataCache.get_DataId";
                var arguments = new StringBuilder();
                // There are no parameters, so no argument segments are appended before the call
                // entry.
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                var sw = Stopwatch.StartNew();
                try
                {
                    // Read through __item2 on every access. Nothing is kept here, so each read
                    // writes its own pair of Debug entries.
                    var ret = __item2.DataId;
                    sw.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, ret, sw.ElapsedMilliseconds);
                    return ret;
                }
                catch (Exception e)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                    throw;
                }
            }
        }
    }
}
