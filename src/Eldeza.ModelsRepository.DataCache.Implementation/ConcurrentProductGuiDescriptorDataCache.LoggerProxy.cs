/*
 * Wraps one product GUI descriptor cache object behind the same six cache interfaces and writes a
 * log trail around every member it forwards. The constructor casts the single wrapped object to
 * each interface, keeps the results in the __item fields, and hooks the wrapped cache's
 * DataCacheEntryRequested event so it is re-raised to handlers attached to this wrapper. Each
 * forwarded member follows one pattern: format the arguments, log a Debug entry, start a
 * Stopwatch, call the matching field, then log the result and elapsed milliseconds, or log a
 * Warning and rethrow if the call throws. No caching logic lives here; results, threading and side
 * effects all come from the wrapped object.
 */
using System;
using Prisarix.Common.Logging;
using Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    using Eldeza.ModelsRepository.DataProvider;
    using System.Text;
    using System.Diagnostics;
    using Eldeza.Interceptors;
    
    /// <summary>
    /// DebuggerStepThroughAttribute makes the debugger step over the bodies of these members
    /// instead of stopping in them.
    /// </summary>
    [InterceptorProxyClassAttribute]
    [DebuggerStepThroughAttribute]
    internal sealed class CallLoggerForConcurrentProductGuiDescriptorDataCache : IConcurrentDataCacheInternal<IProductGuiDescriptor>, IConcurrentDataCacheWithCreation<IProductGuiDescriptor>, IConcurrentDataCache<IProductGuiDescriptor>, IConcurrentDataCacheBase, IConcurrentSimpleDataCache, IConcurrentDataCache
    {

        /// <summary>
        /// Takes the wrapped cache as a plain object and casts it to each interface in turn. A
        /// failing cast throws InvalidCastException here, so an object that lacks any of the six
        /// interfaces is rejected at construction and not at first use. Both arguments go through
        /// ThrowIf.Argument.IsNull before any field is set.
        /// </summary>
        internal CallLoggerForConcurrentProductGuiDescriptorDataCache(object __value, ILogger logger)
        {
            ThrowIf.Argument.IsNull(__value, nameof(__value));
            ThrowIf.Argument.IsNull(logger, nameof(logger));
            this._logger = logger;
            this.__item0 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;
            this.__item1 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.IProductGuiDescriptor>)__value;
            this.__item2 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;
            this.__item3 = (global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.IProductGuiDescriptor>)__value;
            this.__item4 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.IProductGuiDescriptor>)__value;
            this.__item5 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;
            // The subscription is made only after every field is assigned, so events raised by the
            // wrapped cache reach this wrapper's handlers through the private forwarding method.
            // While the handler stays attached, the wrapped cache holds a reference to this
            // wrapper.
            this.__item3.DataCacheEntryRequested += Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested;
        }
        /// <summary>
        /// The fields hold the same object seen through six interfaces. Each forwarded member calls
        /// through the field whose interface declares it; for example, PushData goes through
        /// __item3 and GetOrAddDataCacheEntry goes through __item4.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.IProductGuiDescriptor> __item1;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;
        private readonly global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.IProductGuiDescriptor> __item3;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.IProductGuiDescriptor> __item4;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;
        private readonly ILogger _logger;
        /// <summary>
        /// Holds the handlers attached to this wrapper's explicit DataCacheEntryRequested. It is
        /// separate from the wrapped cache's event and is raised only by the forwarding method.
        /// </summary>
        private event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
        /// <summary>
        /// Because the event is implemented explicitly, code sees it only through
        /// IConcurrentDataCacheInternal. Attaching here adds to the local backing event, not to the
        /// wrapped cache; the constructor's subscription is what links the two.
        /// </summary>
        event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.IProductGuiDescriptor>.DataCacheEntryRequested
        {
            add
            {
                const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductGuiDescriptorDataCache.add_DataCacheEntryRequested";
                StringBuilder args = new StringBuilder();
                // Interpolating typeof writes the delegate type's full name followed by ?.
                // Interpolating the delegate itself writes its type name, not the target method,
                // because Delegate keeps object's ToString. A null value writes nothing after the
                // equals sign.
                args.Append($"{typeof(global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler)}? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
                // Timing starts after the Debug call, so the logger's own cost is not included in
                // the elapsed figure.
                Stopwatch stopWatch = Stopwatch.StartNew();
                try
                {
                    // Combining delegates with += means the same handler added twice runs twice
                    // each time the event is raised.
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                    stopWatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopWatch.ElapsedMilliseconds);
                }
                catch (Exception e)
                {
                    // On this path only the failure is logged: the Stopwatch is abandoned and no
                    // elapsed time is written. throw; rethrows the original exception with its
                    // stack trace intact.
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                    throw;
                }
            }
            remove
            {
                const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductGuiDescriptorDataCache.remove_DataCacheEntryRequested";
                StringBuilder args = new StringBuilder();
                args.Append($"{typeof(global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler)}? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
                Stopwatch stopWatch = Stopwatch.StartNew();
                try
                {
                    // Removing a handler that was never added leaves the backing event unchanged,
                    // and the call is still logged as a normal return.
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
                    stopWatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopWatch.ElapsedMilliseconds);
                }
                catch (Exception e)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                    throw;
                }
            }
        }
        /// <summary>
        /// Re-raises the wrapped cache's event to this wrapper's handlers with the same event args
        /// object. The ?. reads the backing delegate once, so the call does nothing when no
        /// handlers are attached. A handler removed on another thread after that read may still be
        /// called once.
        /// </summary>
        private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventArgs eventArgs)
        {
            Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
        }
        /// <summary>
        /// Reached only through IConcurrentDataCache, this returns the untyped IDataCacheEntry from
        /// __item0. It logs the same method name as the typed overload below, so the log lines
        /// alone do not show which overload ran.
        /// </summary>
        global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductGuiDescriptorDataCache.GetCacheEntryOrNull";
            StringBuilder args = new StringBuilder();
            // For an instanceId whose ToString gives 42, the Arguments text is
            // "Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = 42" with a trailing
            // space. The text is built before the logger is called, whatever log level is enabled.
            args.Append($"{typeof(global::Eldeza.ModelsRepository.DataProvider.InstanceId)} instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
            Stopwatch stopWatch = Stopwatch.StartNew();
            try
            {
                // Whatever the wrapped cache returns, null included, is logged and passed back
                // unchanged.
                var result = __item0.GetCacheEntryOrNull(instanceId);
                stopWatch.Stop();
                // ElapsedMilliseconds is a whole number, so a lookup that finishes in under one
                // millisecond logs 0.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopWatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception e)
            {
                // The @ in {@Exception} is message-template syntax that asks the logger to capture
                // the exception as a structured object. Callers then receive exactly the exception
                // the wrapped cache threw.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                throw;
            }
        }        
        /// <summary>
        /// This typed lookup is reached through the class or
        /// IConcurrentDataCache&lt;IProductGuiDescriptor&gt;. It calls __item1, which is the same
        /// object as __item0, so both overloads query one cache.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProductGuiDescriptor> GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductGuiDescriptorDataCache.GetCacheEntryOrNull";
            StringBuilder args = new StringBuilder();
            args.Append($"{typeof(global::Eldeza.ModelsRepository.DataProvider.InstanceId)} instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
            Stopwatch stopWatch = Stopwatch.StartNew();
            try
            {
                var result = __item1.GetCacheEntryOrNull(instanceId);
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopWatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception e)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                throw;
            }
        }        
        /// <summary>
        /// Answers through the IConcurrentDataCacheBase view, and the bool is logged exactly as the
        /// wrapped cache returns it.
        /// </summary>
        public bool ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductGuiDescriptorDataCache.ContainsDataEntry";
            StringBuilder args = new StringBuilder();
            args.Append($"{typeof(global::Eldeza.ModelsRepository.DataProvider.InstanceId)} instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
            Stopwatch stopWatch = Stopwatch.StartNew();
            try
            {
                var result = __item2.ContainsDataEntry(instanceId);
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopWatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception e)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                throw;
            }
        }        
        /// <summary>
        /// Void members write their return line without a ReturnValue; only the elapsed time
        /// follows the call.
        /// </summary>
        public void EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductGuiDescriptorDataCache.EnsureCacheEntryCreated";
            StringBuilder args = new StringBuilder();
            args.Append($"{typeof(global::Eldeza.ModelsRepository.DataProvider.InstanceId)} id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
            Stopwatch stopWatch = Stopwatch.StartNew();
            try
            {
                __item3.EnsureCacheEntryCreated(id);
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopWatch.ElapsedMilliseconds);
            }
            catch (Exception e)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                throw;
            }
        }        
        /// <summary>
        /// The wrapper does not check either argument, so a null descriptor is logged as empty text
        /// and still passed on to __item3.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProductGuiDescriptor> PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id, global::Eldeza.ModelsRepository.DataCache.IProductGuiDescriptor dataCache)
        {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductGuiDescriptorDataCache.PushData";
            StringBuilder args = new StringBuilder();
            args.Append($"{typeof(global::Eldeza.ModelsRepository.DataProvider.InstanceId)} id = {id} ");
            // The descriptor is written with its own ToString, so what appears in the log depends
            // on the IProductGuiDescriptor implementation passed in.
            args.Append($"{typeof(global::Eldeza.ModelsRepository.DataCache.IProductGuiDescriptor)} dataCache = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
            Stopwatch stopWatch = Stopwatch.StartNew();
            try
            {
                var result = __item3.PushData(id, dataCache);
                stopWatch.Stop();
                // The entry that PushData produced is logged through its ToString and returned as
                // is.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopWatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception e)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                throw;
            }
        }        
        public void UpdateData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProductGuiDescriptor> entry, global::Eldeza.ModelsRepository.DataCache.IProductGuiDescriptor dataCache)
        {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductGuiDescriptorDataCache.UpdateData";
            StringBuilder args = new StringBuilder();
            // Here the entry type is written as fixed text rather than through typeof, but the
            // line has the same shape: type name, parameter name, equals sign, value.
            args.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductGuiDescriptor> entry = {entry} ");
            args.Append($"{typeof(global::Eldeza.ModelsRepository.DataCache.IProductGuiDescriptor)} dataCache = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
            Stopwatch stopWatch = Stopwatch.StartNew();
            try
            {
                __item3.UpdateData(entry, dataCache);
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopWatch.ElapsedMilliseconds);
            }
            catch (Exception e)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                throw;
            }
        }        
        /// <summary>
        /// This overload and the id-based overload below log the same method name. Only the
        /// parameter name in Arguments, "entry =" or "id =", tells them apart.
        /// </summary>
        public void ClearData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProductGuiDescriptor> entry)
        {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductGuiDescriptorDataCache.ClearData";
            StringBuilder args = new StringBuilder();
            args.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductGuiDescriptor> entry = {entry} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
            Stopwatch stopWatch = Stopwatch.StartNew();
            try
            {
                __item3.ClearData(entry);
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopWatch.ElapsedMilliseconds);
            }
            catch (Exception e)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                throw;
            }
        }        
        /// <summary>
        /// Clears by identifier through __item3. The caller needs no entry object, unlike the
        /// overload above.
        /// </summary>
        public void ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductGuiDescriptorDataCache.ClearData";
            StringBuilder args = new StringBuilder();
            args.Append($"{typeof(global::Eldeza.ModelsRepository.DataProvider.InstanceId)} id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
            Stopwatch stopWatch = Stopwatch.StartNew();
            try
            {
                __item3.ClearData(id);
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopWatch.ElapsedMilliseconds);
            }
            catch (Exception e)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                throw;
            }
        }        
        /// <summary>
        /// Any call __item3 makes to the handler happens inside that call. The handler's run time
        /// therefore counts toward the logged elapsed milliseconds, and anything it throws that
        /// escapes __item3 is logged here as a Warning before being rethrown.
        /// </summary>
        public void ForeachDataBasedOn<TCallContext>(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, System.Action<TCallContext, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProductGuiDescriptor>> handler, TCallContext callContext)
        {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductGuiDescriptorDataCache.ForeachDataBasedOn";
            StringBuilder args = new StringBuilder();
            args.Append($"{typeof(global::Eldeza.ModelsRepository.DataProvider.InstanceId)} instanceId = {instanceId} ");
            args.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductGuiDescriptor>> handler = {handler} ");
            // typeof(TCallContext) resolves to the closed type at run time, for example
            // System.String when the context is a string. The handler line above keeps the literal
            // text TCallContext.
            args.Append($"{typeof(TCallContext)} callContext = {callContext} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
            Stopwatch stopWatch = Stopwatch.StartNew();
            try
            {
                __item3.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopWatch.ElapsedMilliseconds);
            }
            catch (Exception e)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                throw;
            }
        }        
        /// <summary>
        /// Goes through the IConcurrentDataCacheWithCreation view in __item4. Whether an entry is
        /// created or found is decided there, and either one is logged the same way.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProductGuiDescriptor> GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductGuiDescriptorDataCache.GetOrAddDataCacheEntry";
            StringBuilder args = new StringBuilder();
            args.Append($"{typeof(global::Eldeza.ModelsRepository.DataProvider.InstanceId)} instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
            Stopwatch stopWatch = Stopwatch.StartNew();
            try
            {
                var result = __item4.GetOrAddDataCacheEntry(instanceId);
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopWatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception e)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                throw;
            }
        }        
        /// <summary>
        /// The property getter is wrapped the same way as the methods. With no arguments the
        /// StringBuilder stays empty, so the "is called" entry logs an empty Arguments value.
        /// </summary>
        public System.Type DataId
        {
            get
            {
                const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductGuiDescriptorDataCache.get_DataId";
                StringBuilder args = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
                Stopwatch stopWatch = Stopwatch.StartNew();
                try
                {
                    // The value is read through __item2 on every access; the wrapper keeps no copy
                    // of it.
                    var result = __item2.DataId;
                    stopWatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopWatch.ElapsedMilliseconds);
                    return result;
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
