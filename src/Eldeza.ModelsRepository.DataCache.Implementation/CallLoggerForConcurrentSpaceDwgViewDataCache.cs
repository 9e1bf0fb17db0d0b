/*
 * Wraps one ISpaceDwgViewData cache object, exposes it through six cache interfaces, and logs each
 * call it forwards through ILogger. The constructor casts that single object to each interface and
 * stores each result in its own field; each member then calls through one of those fields. Each
 * logged member follows the same sequence: a Debug entry with its arguments, a Stopwatch timing
 * the inner call, and a Debug entry with any result and the elapsed milliseconds. If the call
 * fails, it logs a Warning with the exception and rethrows it. The DataCacheEntryRequested event
 * is relayed: the wrapper subscribes once to the wrapped object's event and re-raises each
 * notification to its own subscribers.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    /// <summary>
    /// With this attribute, a debugger steps over these members instead of into them, so stepping
    /// from a caller lands in the wrapped cache's code.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    [Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    internal sealed class CallLoggerForConcurrentSpaceDwgViewDataCache : IConcurrentDataCacheInternal<ISpaceDwgViewData>, IConcurrentDataCacheWithCreation<ISpaceDwgViewData>, IConcurrentDataCache<ISpaceDwgViewData>, IConcurrentDataCacheBase, IConcurrentSimpleDataCache, IConcurrentDataCache
    {
        /// <summary>
        /// Each __item field holds the same object passed to the constructor, viewed through a
        /// different interface; none of them is ever null once construction succeeds.
        /// </summary>
        private readonly IConcurrentDataCache __item0;
        private readonly IConcurrentDataCache<ISpaceDwgViewData> __item1;
        private readonly IConcurrentDataCacheBase __item2;
        private readonly IConcurrentDataCacheInternal<ISpaceDwgViewData> __item3;
        private readonly IConcurrentDataCacheWithCreation<ISpaceDwgViewData> __item4;
        private readonly IConcurrentSimpleDataCache __item5;
        /// <summary>
        /// Shared by every member; it is assigned before the constructor subscribes to the wrapped
        /// event, so nothing can log through an unset logger.
        /// </summary>
        private readonly ILogger _logger;
        /// <summary>
        /// Backing delegate for this wrapper's own subscribers. It is separate from the wrapped
        /// object's event, so adding or removing handlers here never touches the inner cache's
        /// subscriber list.
        /// </summary>
        private event Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
        event Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? IConcurrentDataCacheInternal<ISpaceDwgViewData>.DataCacheEntryRequested
        {
            add
            {
                // Log entries name ConcurrentSpaceDwgViewDataCache rather than this wrapper, so
                // they read as calls on the wrapped cache.
                const string MemberInfo = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpaceDwgViewDataCache.add_DataCacheEntryRequested";
                var strArguments = new StringBuilder();
                // A null handler interpolates as an empty string, so the log shows "value = " with
                // nothing after it.
                strArguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", MemberInfo, strArguments.ToString());
                var sw = Stopwatch.StartNew();
                try
                {
                    // Delegate.Combine returns the handler itself when the field is still null and
                    // appends it otherwise. Handlers therefore run in the order they were added.
                    // Combine returns Delegate, so the cast back to the handler type is required.
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested = (Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? ) System.Delegate.Combine(Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested,(Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler?) (object?) value );


                    // The stopwatch is stopped inside the try, so the elapsed time covers only the
                    // successful path. ElapsedMilliseconds is a truncated long, so a 0.7 ms call
                    // logs 0.
                    sw.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MemberInfo, sw.ElapsedMilliseconds);
                }
                catch (Exception ex)
                {
                    // {@Exception} asks the logger to capture the exception's structure rather
                    // than just its text.
                    _logger.Warning("{MethodName} throws {@Exception}", MemberInfo, ex);
                    // A bare throw rethrows the same exception with its original stack trace, so
                    // callers see the failure exactly as if they had called the wrapped cache
                    // directly.
                    throw;
                }
            }
            remove
            {
                const string MemberInfo = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpaceDwgViewDataCache.remove_DataCacheEntryRequested";
                var strArguments = new StringBuilder();
                strArguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", MemberInfo, strArguments.ToString());
                var sw = Stopwatch.StartNew();
                try
                {
                    // Delegate.Remove drops the last matching occurrence of the handler and yields
                    // null once the list is empty. Removing a handler that was never added leaves
                    // the field unchanged.
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested = (Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? ) System.Delegate.Remove(Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested,(Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler?) (object?) value );


                    sw.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MemberInfo, sw.ElapsedMilliseconds);
                }
                catch (Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", MemberInfo, ex);
                    throw;
                }
            }
        }
        /// <summary>
        /// Subscribed to the wrapped cache's event in the constructor; it passes each event
        /// argument unchanged to this wrapper's subscribers, without logging.
        /// </summary>
        private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs)
        {
            // The null-conditional call reads the field once, so a concurrent removal of the last
            // handler between the check and the call cannot cause a NullReferenceException. With
            // no subscribers, the event is simply dropped.
            Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
        }
        /// <summary>
        /// __value must implement all six interfaces; any missing one makes its cast throw
        /// InvalidCastException here, before the wrapper exists.
        /// </summary>
        internal CallLoggerForConcurrentSpaceDwgViewDataCache(object __value, ILogger logger)
        {
            // Both null checks run before any field is set, so a null argument fails before any
            // cast or subscription is attempted.
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;

            // These are plain casts, so each field refers to the very same instance and all state
            // lives in the wrapped object.
            __item0 = (IConcurrentDataCache) __value;
            __item1 = (IConcurrentDataCache<ISpaceDwgViewData>) __value;
            __item2 = (IConcurrentDataCacheBase) __value;
            __item3 = (IConcurrentDataCacheInternal<ISpaceDwgViewData>) __value;
            __item4 = (IConcurrentDataCacheWithCreation<ISpaceDwgViewData>) __value;
            __item5 = (IConcurrentSimpleDataCache) __value;
            // Subscribing comes last, after every cast has succeeded. A failed cast therefore
            // never leaves the wrapped object holding a reference to a half-built wrapper.
            __item3.DataCacheEntryRequested += Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested;
        }

        /// <summary>
        /// This is the explicit non-generic form, reached only through an IConcurrentDataCache
        /// reference. It forwards through __item0 and returns the untyped entry, which may be null
        /// as the name implies.
        /// </summary>
        global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string MemberInfo = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpaceDwgViewDataCache.GetCacheEntryOrNull";
            var strArguments = new StringBuilder();
            strArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", MemberInfo, strArguments.ToString());
            var sw = Stopwatch.StartNew();
            try
            {
                // The result is logged as-is, so a null entry appears in the log as an empty
                // return value.
                var ret = __item0.GetCacheEntryOrNull(instanceId);


                sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MemberInfo, ret, sw.ElapsedMilliseconds);
                return ret;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", MemberInfo, ex);
                throw;
            }
        }
        /// <summary>
        /// This public typed overload shares its name and log label with the explicit form above.
        /// Log entries alone cannot tell the two apart; only the call path through __item1 differs.
        /// </summary>
        public Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewData> GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string MemberInfo = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpaceDwgViewDataCache.GetCacheEntryOrNull";
            var strArguments = new StringBuilder();
            strArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", MemberInfo, strArguments.ToString());
            var sw = Stopwatch.StartNew();
            try
            {
                var ret = __item1.GetCacheEntryOrNull(instanceId);


                sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MemberInfo, ret, sw.ElapsedMilliseconds);
                return ret;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", MemberInfo, ex);
                throw;
            }
        }
        /// <summary>
        /// Forwards through __item2 and logs the boolean answer together with the timing.
        /// </summary>
        public bool ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string MemberInfo = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpaceDwgViewDataCache.ContainsDataEntry";
            var strArguments = new StringBuilder();
            strArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", MemberInfo, strArguments.ToString());
            var sw = Stopwatch.StartNew();
            try
            {
                var ret = __item2.ContainsDataEntry(instanceId);


                sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MemberInfo, ret, sw.ElapsedMilliseconds);
                return ret;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", MemberInfo, ex);
                throw;
            }
        }
        /// <summary>
        /// Nothing is returned, so the success entry logs only the elapsed time.
        /// </summary>
        public void EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            const string MemberInfo = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpaceDwgViewDataCache.EnsureCacheEntryCreated";
            var strArguments = new StringBuilder();
            strArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", MemberInfo, strArguments.ToString());
            var sw = Stopwatch.StartNew();
            try
            {
                __item3.EnsureCacheEntryCreated(id);


                sw.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MemberInfo, sw.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", MemberInfo, ex);
                throw;
            }
        }
        /// <summary>
        /// The wrapped cache produces the returned entry, and it is logged before being handed
        /// back.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewData> PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id, global::Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewData dataCache)
        {
            const string MemberInfo = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpaceDwgViewDataCache.PushData";
            var strArguments = new StringBuilder();
            strArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            // Each argument is rendered with its ToString(), so how the data object formats itself
            // decides what the log shows.
            strArguments.Append($"Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewData dataCache = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", MemberInfo, strArguments.ToString());
            var sw = Stopwatch.StartNew();
            try
            {
                var ret = __item3.PushData(id, dataCache);


                sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MemberInfo, ret, sw.ElapsedMilliseconds);
                return ret;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", MemberInfo, ex);
                throw;
            }
        }
        /// <summary>
        /// Both the entry and the new data are logged before the update runs, so a failing update
        /// still leaves its inputs in the log.
        /// </summary>
        public void UpdateData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewData> entry, global::Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewData dataCache)
        {
            const string MemberInfo = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpaceDwgViewDataCache.UpdateData";
            var strArguments = new StringBuilder();
            strArguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewData> entry = {entry} ");
            strArguments.Append($"Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewData dataCache = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", MemberInfo, strArguments.ToString());
            var sw = Stopwatch.StartNew();
            try
            {
                __item3.UpdateData(entry, dataCache);


                sw.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MemberInfo, sw.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", MemberInfo, ex);
                throw;
            }
        }
        /// <summary>
        /// This overload and the InstanceId one below use the same log label; the logged argument
        /// text is what distinguishes them.
        /// </summary>
        public void ClearData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewData> entry)
        {
            const string MemberInfo = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpaceDwgViewDataCache.ClearData";
            var strArguments = new StringBuilder();
            strArguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewData> entry = {entry} ");
            _logger.Debug("{MethodName} is called {Arguments}", MemberInfo, strArguments.ToString());
            var sw = Stopwatch.StartNew();
            try
            {
                __item3.ClearData(entry);


                sw.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MemberInfo, sw.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", MemberInfo, ex);
                throw;
            }
        }
        /// <summary>
        /// Clears by identifier instead of by entry, forwarding through __item3 like the overload
        /// above.
        /// </summary>
        public void ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            const string MemberInfo = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpaceDwgViewDataCache.ClearData";
            var strArguments = new StringBuilder();
            strArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", MemberInfo, strArguments.ToString());
            var sw = Stopwatch.StartNew();
            try
            {
                __item3.ClearData(id);


                sw.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MemberInfo, sw.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", MemberInfo, ex);
                throw;
            }
        }
        /// <summary>
        /// The handler and call context go straight to the wrapped cache. The wrapper neither wraps
        /// the handler nor logs each callback, so only the overall call and its total time appear
        /// in the log.
        /// </summary>
        public void ForeachDataBasedOn<TCallContext>(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, System.Action<TCallContext, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewData>> handler, TCallContext callContext)
        {
            const string MemberInfo = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpaceDwgViewDataCache.ForeachDataBasedOn";
            var strArguments = new StringBuilder();
            strArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            strArguments.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewData>> handler = {handler} ");
            // typeof(TCallContext) prints the actual type argument of this call, since the
            // declared parameter type is generic.
            strArguments.Append($"{typeof(TCallContext)} callContext = {callContext} ");
            _logger.Debug("{MethodName} is called {Arguments}", MemberInfo, strArguments.ToString());
            var sw = Stopwatch.StartNew();
            try
            {
                __item3.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);


                sw.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MemberInfo, sw.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", MemberInfo, ex);
                throw;
            }
        }
        /// <summary>
        /// Forwards through __item4; the log records whichever entry the wrapped cache returns.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewData> GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string MemberInfo = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpaceDwgViewDataCache.GetOrAddDataCacheEntry";
            var strArguments = new StringBuilder();
            strArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", MemberInfo, strArguments.ToString());
            var sw = Stopwatch.StartNew();
            try
            {
                var ret = __item4.GetOrAddDataCacheEntry(instanceId);


                sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MemberInfo, ret, sw.ElapsedMilliseconds);
                return ret;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", MemberInfo, ex);
                throw;
            }
        }
        /// <summary>
        /// Even this property read is logged and timed in the same way as the methods.
        /// </summary>
        public global::System.Type DataId
        {
            get
            {
                const string MemberInfo = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpaceDwgViewDataCache.get_DataId";
                var strArguments = new StringBuilder();
                // The getter has no arguments, so the builder stays empty and the entry log
                // carries an empty Arguments value.
                _logger.Debug("{MethodName} is called {Arguments}", MemberInfo, strArguments.ToString());
                var sw = Stopwatch.StartNew();
                try
                {
                    var ret = __item2.DataId;


                    sw.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MemberInfo, ret, sw.ElapsedMilliseconds);
                    return ret;
                }
                catch (Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", MemberInfo, ex);
                    throw;
                }
            }
        }
    }
}
