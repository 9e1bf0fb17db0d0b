#pragma warning disable CS0105

using Microsoft.Extensions.ObjectPool;
using System.Diagnostics;
using Prisarix.Common.Logging;
using Eldeza.CollectionsObjectPools;
using Eldeza.RouteTrace;
using Guard;
using Eldeza.ModelsRepository.DataProvider;

#line 5 "NRT://ConcurrentDataCache.cs"
using Eldeza.ModelsRepository.DataProvider;
#line 6 "NRT://ConcurrentDataCache.cs"
using Eldeza.Container;
#line 7 "NRT://ConcurrentDataCache.cs"
using Eldeza.Core.Container;
#line 8 "NRT://ConcurrentDataCache.cs"
using System;
#line 9 "NRT://ConcurrentDataCache.cs"
using System.Linq;
#line 10 "NRT://ConcurrentDataCache.cs"
using System.Linq.Expressions;
#line 11 "NRT://ConcurrentDataCache.cs"
#line 12 "NRT://ConcurrentDataCache.cs"
#line 13 "NRT://ConcurrentDataCache.cs"
using System.Collections.Concurrent;
#line 14 "NRT://ConcurrentDataCache.cs"
using System.Collections.Immutable;
#line 15 "NRT://ConcurrentDataCache.cs"
#line 16 "NRT://ConcurrentDataCache.cs"
#line 17 "NRT://ConcurrentDataCache.cs"
using Microsoft.Extensions.ObjectPool;
#line 18 "NRT://ConcurrentDataCache.cs"
using Eldeza.CollectionsObjectPools;
#line 19 "NRT://ConcurrentDataCache.cs"
using Prisarix.Common.Logging;
#line 20 "NRT://ConcurrentDataCache.cs"
using System.Diagnostics.CodeAnalysis;
#line 21 "NRT://ConcurrentDataCache.cs"
using Guard;

#line hidden
namespace Eldeza.ModelsRepository.DataCache.Implementation
{
#line default

    // DebuggerStepThrough makes the debugger step over these forwarding members, so stepping into
    // a call lands in the wrapped cache's code rather than here.
    [DebuggerStepThrough]
    [Eldeza.Interceptors.InterceptorProxyClass]
#line 40 "NRT://ConcurrentDataCache.cs"
    internal sealed class CallLoggerForConcurrentIfcModelAggregatingProductsDataCache : global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.IIfcModelAggregatingProductsData>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.IIfcModelAggregatingProductsData>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.IIfcModelAggregatingProductsData>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase, global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache
#line default
#line hidden
    {
#pragma warning disable CS8618
#line 47 "NRT://ConcurrentDataCache.cs"
        /// <summary>
        /// The six interface fields all refer to the same object passed to the constructor. They
        /// are set once there and never reassigned, and each member forwards through the field
        /// whose interface declares it.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;

#line 20 "NRT://ConcurrentDataCache.cs"
        /// <summary>
        /// Used for the generic GetCacheEntryOrNull, which returns an entry typed to
        /// IIfcModelAggregatingProductsData.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.IIfcModelAggregatingProductsData> __item1;
#line 4 "NRT://ConcurrentDataCacheBase.cs"
        /// <summary>
        /// Used for ContainsDataEntry and the DataId getter.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;
#line 24 "NRT://ConcurrentDataCache.cs"
        /// <summary>
        /// Carries most calls, namely EnsureCacheEntryCreated, PushData, UpdateData, both ClearData
        /// overloads and ForeachDataBasedOn. It is also the source of the relayed
        /// DataCacheEntryRequested event.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.IIfcModelAggregatingProductsData> __item3;
#line 44 "NRT://ConcurrentDataCache.cs"
        /// <summary>
        /// Used only for GetOrAddDataCacheEntry.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.IIfcModelAggregatingProductsData> __item4;
#line 50 "NRT://ConcurrentDataCache.cs"
        /// <summary>
        /// Assigned in the constructor but no member here forwards through it.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;
#line 61 "NRT://ConcurrentDataCache.cs"
        /// <summary>
        /// Receives every Debug and Warning entry written by this wrapper. The constructor rejects
        /// null, so no member checks it before use.
        /// </summary>
        private readonly ILogger _logger;
#line 24 "NRT://ConcurrentDataCache.cs"
        /// <summary>
        /// Private field-like event that holds the handlers callers register on this wrapper. Its
        /// compiler-generated add and remove are thread-safe, which the explicit accessors below
        /// rely on.
        /// </summary>
        private event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
        /// <summary>
        /// Explicit implementation of the internal interface's event. Callers subscribe here, not
        /// on the wrapped object, and the relay method forwards the wrapped object's raises to
        /// them.
        /// </summary>
        event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.IIfcModelAggregatingProductsData>.DataCacheEntryRequested
        {
            add
            {
                // The logged name refers to ConcurrentIfcModelAggregatingProductsDataCache rather
                // than this wrapper's class. Log entries therefore read as calls on the wrapped
                // cache type.
                const string method_name = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentIfcModelAggregatingProductsDataCache.add_DataCacheEntryRequested";
                var arguments_builder = new System.Text.StringBuilder();
                // Interpolating the delegate calls its ToString, so the argument text shows the
                // handler's delegate type, not which method it targets. A null handler prints
                // nothing after the equals sign.
                arguments_builder.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? {nameof(value)} = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", method_name, arguments_builder.ToString());

                // The timer starts after the argument text is built and logged, so formatting and
                // logging are not counted in the elapsed time.
                Stopwatch _stopwatch = Stopwatch.StartNew();
                try
                {
                    // Adds the handler to this wrapper's own event only. The wrapped object keeps
                    // exactly one subscription, the relay added in the constructor, no matter how
                    // many handlers are registered here.
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                    _stopwatch.Stop();

                    // Registering a handler has no return value, so only the elapsed time is
                    // logged.
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", method_name, _stopwatch.ElapsedMilliseconds);
                    #line hidden
                }
                catch (Exception ex)
                {
                    // Failures are logged at Warning level with the exception object. The
                    // stopwatch is not stopped on this path and no elapsed time is reported.
                    _logger.Warning("{MethodName} throws {@Exception}", method_name, ex);
                    // A bare throw rethrows the same exception with its original stack trace, so
                    // callers see the failure exactly as if they had not gone through the wrapper.
                    throw;
                }
            }
            remove
            {
                // Uses the same structure as the add accessor, with a distinct name so removals
                // can be told apart from additions in the log.
                const string method_name = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentIfcModelAggregatingProductsDataCache.remove_DataCacheEntryRequested";
                var arguments_builder = new System.Text.StringBuilder();
                arguments_builder.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? {nameof(value)} = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", method_name, arguments_builder.ToString());

                Stopwatch _stopwatch = Stopwatch.StartNew();
                try
                {
                    // Removing a handler that was never added leaves the event unchanged without
                    // throwing, as for any C# field-like event.
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
                    _stopwatch.Stop();

                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", method_name, _stopwatch.ElapsedMilliseconds);
                    #line hidden
                }
                catch (Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", method_name, ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Relay subscribed to the wrapped cache's event in the constructor. When the wrapped cache
        /// raises DataCacheEntryRequested, this passes the same event arguments to every handler
        /// registered on the wrapper, and nothing is logged for these raises.
        /// </summary>
        private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventArgs eventArgs)
        {
#line default
#line hidden
            // The null-conditional invoke reads the delegate once, so a concurrent removal cannot
            // make it null between the check and the call. With no handlers registered here, the
            // raise is silently dropped.
            Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
        }

        #line default

        /// <summary>
        /// Takes the wrapped cache as a plain object and checks at run time that it implements
        /// every interface this class forwards to.
        /// </summary>
        internal CallLoggerForConcurrentIfcModelAggregatingProductsDataCache(object __value, Prisarix.Common.Logging.ILogger logger)
        {
            // The null check comes before the casts, so a null cache fails with an argument error
            // rather than a null reference later.
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;

#line 47 "NRT://ConcurrentDataCache.cs"
            // Each cast throws InvalidCastException if the object lacks that interface, and the
            // constructor fails at the first missing one. For example, an object that implements
            // only IConcurrentDataCache passes this cast and then fails on the next one.
            this.__item0 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;

#line 20 "NRT://ConcurrentDataCache.cs"
            this.__item1 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.IIfcModelAggregatingProductsData>)__value;
#line 4 "NRT://ConcurrentDataCacheBase.cs"
            this.__item2 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;
#line 24 "NRT://ConcurrentDataCache.cs"
            this.__item3 = (global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.IIfcModelAggregatingProductsData>)__value;

#line 44 "NRT://ConcurrentDataCache.cs"
            this.__item4 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.IIfcModelAggregatingProductsData>)__value;

#line 50 "NRT://ConcurrentDataCache.cs"
            this.__item5 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;

#line hidden
            // Subscribing only after all casts succeed means a failed construction never leaves a
            // handler attached to the wrapped cache. Once subscribed, the wrapped cache holds a
            // delegate to this wrapper and keeps it reachable for as long as the wrapped cache
            // lives.
            __item3.DataCacheEntryRequested += new global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler(Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested);
        }
        
        #line default
#line 47 "NRT://ConcurrentDataCache.cs"
        /// <summary>
        /// Explicit implementation for the non-generic IConcurrentDataCache, which returns the
        /// untyped entry interface. The generic public overload below takes the same instance id
        /// but calls a different interface method on the same object.
        /// </summary>
        global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string method_name = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentIfcModelAggregatingProductsDataCache.GetCacheEntryOrNull";
            var arguments_builder = new System.Text.StringBuilder();
            arguments_builder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(instanceId)} = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", method_name, arguments_builder.ToString());

            Stopwatch _stopwatch = Stopwatch.StartNew();
            try
            {
                // Whatever the wrapped cache returns, including null for a missing entry, is
                // logged and returned unchanged.
                var _result = this.__item0.GetCacheEntryOrNull(instanceId);
                _stopwatch.Stop();

                // The entry object itself is passed as the ReturnValue property, so how it appears
                // in the log depends on the logger and on the entry's formatting.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", method_name, _result, _stopwatch.ElapsedMilliseconds);
                return _result;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", method_name, ex);
                throw;
            }
        }
        
        #line default

#line 20 "NRT://ConcurrentDataCache.cs"
        /// <summary>
        /// Public typed lookup. It logs the same method name as the explicit overload above, so the
        /// log does not show which of the two was called.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IIfcModelAggregatingProductsData> GetCacheEntryOrNull(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string method_name = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentIfcModelAggregatingProductsDataCache.GetCacheEntryOrNull";
            var arguments_builder = new System.Text.StringBuilder();
            arguments_builder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(instanceId)} = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", method_name, arguments_builder.ToString());

            Stopwatch _stopwatch = Stopwatch.StartNew();
            try
            {
                var _result = this.__item1.GetCacheEntryOrNull(instanceId);
                _stopwatch.Stop();

                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", method_name, _result, _stopwatch.ElapsedMilliseconds);
                return _result;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", method_name, ex);
                throw;
            }
        }
        
        #line default
#line 4 "NRT://ConcurrentDataCacheBase.cs"
        /// <summary>
        /// Forwards to the base interface and returns its true or false answer unchanged, logging
        /// the answer as the return value.
        /// </summary>
        public bool ContainsDataEntry(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string method_name = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentIfcModelAggregatingProductsDataCache.ContainsDataEntry";
            var arguments_builder = new System.Text.StringBuilder();
            arguments_builder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(instanceId)} = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", method_name, arguments_builder.ToString());

            Stopwatch _stopwatch = Stopwatch.StartNew();
            try
            {
                var _result = this.__item2.ContainsDataEntry(instanceId);
                _stopwatch.Stop();

                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", method_name, _result, _stopwatch.ElapsedMilliseconds);
                return _result;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", method_name, ex);
                throw;
            }
        }
        
        #line default
#line 24 "NRT://ConcurrentDataCache.cs"
        /// <summary>
        /// Returns nothing, so only the elapsed time is logged on success. Any check on whether the
        /// entry already existed happens inside the wrapped cache.
        /// </summary>
        public void EnsureCacheEntryCreated(Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            const string method_name = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentIfcModelAggregatingProductsDataCache.EnsureCacheEntryCreated";
            var arguments_builder = new System.Text.StringBuilder();
            arguments_builder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(id)} = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", method_name, arguments_builder.ToString());

            Stopwatch _stopwatch = Stopwatch.StartNew();
            try
            {
                this.__item3.EnsureCacheEntryCreated(id);
                _stopwatch.Stop();

                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", method_name, _stopwatch.ElapsedMilliseconds);
                #line hidden
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", method_name, ex);
                throw;
            }
        }
        
        #line default

#line 20 "NRT://ConcurrentDataCache.cs"
        /// <summary>
        /// Both arguments are written into the argument text, so the data object's ToString output
        /// appears in the Debug log. The entry returned by the wrapped cache is logged and handed
        /// back unchanged.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IIfcModelAggregatingProductsData> PushData(Eldeza.ModelsRepository.DataProvider.InstanceId id, global::Eldeza.ModelsRepository.DataCache.IIfcModelAggregatingProductsData dataCache)
        {
            const string method_name = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentIfcModelAggregatingProductsDataCache.PushData";
            var arguments_builder = new System.Text.StringBuilder();
            arguments_builder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(id)} = {id} ");
            arguments_builder.Append($"Eldeza.ModelsRepository.DataCache.IIfcModelAggregatingProductsData {nameof(dataCache)} = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", method_name, arguments_builder.ToString());

            Stopwatch _stopwatch = Stopwatch.StartNew();
            try
            {
                var _result = this.__item3.PushData(id, dataCache);
                _stopwatch.Stop();

                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", method_name, _result, _stopwatch.ElapsedMilliseconds);
                return _result;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", method_name, ex);
                throw;
            }
        }
        
        #line default
#line 24 "NRT://ConcurrentDataCache.cs"
        /// <summary>
        /// Takes an existing entry and new data. Both are formatted into the log before the call,
        /// and the update itself is entirely up to the wrapped cache.
        /// </summary>
        public void UpdateData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IIfcModelAggregatingProductsData> entry, global::Eldeza.ModelsRepository.DataCache.IIfcModelAggregatingProductsData dataCache)
        {
            const string method_name = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentIfcModelAggregatingProductsDataCache.UpdateData";
            var arguments_builder = new System.Text.StringBuilder();
            arguments_builder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IIfcModelAggregatingProductsData> {nameof(entry)} = {entry} ");
            arguments_builder.Append($"Eldeza.ModelsRepository.DataCache.IIfcModelAggregatingProductsData {nameof(dataCache)} = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", method_name, arguments_builder.ToString());

            Stopwatch _stopwatch = Stopwatch.StartNew();
            try
            {
                this.__item3.UpdateData(entry, dataCache);
                _stopwatch.Stop();

                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", method_name, _stopwatch.ElapsedMilliseconds);
                #line hidden
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", method_name, ex);
                throw;
            }
        }
        
        #line default
        /// <summary>
        /// This overload and the one taking an instance id log the same method name. Only the
        /// argument text (entry versus id) tells them apart.
        /// </summary>
        public void ClearData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IIfcModelAggregatingProductsData> entry)
        {
            const string method_name = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentIfcModelAggregatingProductsDataCache.ClearData";
            var arguments_builder = new System.Text.StringBuilder();
            arguments_builder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IIfcModelAggregatingProductsData> {nameof(entry)} = {entry} ");
            _logger.Debug("{MethodName} is called {Arguments}", method_name, arguments_builder.ToString());

            Stopwatch _stopwatch = Stopwatch.StartNew();
            try
            {
                this.__item3.ClearData(entry);
                _stopwatch.Stop();

                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", method_name, _stopwatch.ElapsedMilliseconds);
                #line hidden
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", method_name, ex);
                throw;
            }
        }
        
        #line default
        /// <summary>
        /// Clears by instance id instead of by entry object, through the same internal-interface
        /// field.
        /// </summary>
        public void ClearData(Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            const string method_name = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentIfcModelAggregatingProductsDataCache.ClearData";
            var arguments_builder = new System.Text.StringBuilder();
            arguments_builder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(id)} = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", method_name, arguments_builder.ToString());

            Stopwatch _stopwatch = Stopwatch.StartNew();
            try
            {
                this.__item3.ClearData(id);
                _stopwatch.Stop();

                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", method_name, _stopwatch.ElapsedMilliseconds);
                #line hidden
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", method_name, ex);
                throw;
            }
        }
        
        #line default
        /// <summary>
        /// Generic forwarder that passes the type argument through explicitly. The handler and
        /// context go to the wrapped cache untouched, and this wrapper never calls the handler
        /// itself.
        /// </summary>
        public void ForeachDataBasedOn<TCallContext>(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, System.Action<TCallContext, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IIfcModelAggregatingProductsData>> handler, TCallContext callContext)
        {
            const string method_name = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentIfcModelAggregatingProductsDataCache.ForeachDataBasedOn";
            var arguments_builder = new System.Text.StringBuilder();
            arguments_builder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(instanceId)} = {instanceId} ");
            arguments_builder.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IIfcModelAggregatingProductsData>> {nameof(handler)} = {handler} ");
            // typeof(TCallContext) gives the concrete type argument of this call. For example,
            // with an int context the argument text reads "System.Int32 callContext = 5".
            arguments_builder.Append($"{typeof(TCallContext)} {nameof(callContext)} = {callContext} ");
            _logger.Debug("{MethodName} is called {Arguments}", method_name, arguments_builder.ToString());

            Stopwatch _stopwatch = Stopwatch.StartNew();
            try
            {
                // If the wrapped cache runs the handler during this call, the logged elapsed time
                // includes the handler's work. An exception thrown by the handler is then logged
                // here as this method's failure.
                this.__item3.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);
                _stopwatch.Stop();

                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", method_name, _stopwatch.ElapsedMilliseconds);
                #line hidden
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", method_name, ex);
                throw;
            }
        }
        
        #line default

#line 44 "NRT://ConcurrentDataCache.cs"
        /// <summary>
        /// Get-or-create lookup through the creation interface. The returned entry is logged and
        /// returned as is.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IIfcModelAggregatingProductsData> GetOrAddDataCacheEntry(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string method_name = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentIfcModelAggregatingProductsDataCache.GetOrAddDataCacheEntry";
            var arguments_builder = new System.Text.StringBuilder();
            arguments_builder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(instanceId)} = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", method_name, arguments_builder.ToString());

            Stopwatch _stopwatch = Stopwatch.StartNew();
            try
            {
                var _result = this.__item4.GetOrAddDataCacheEntry(instanceId);
                _stopwatch.Stop();

                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", method_name, _result, _stopwatch.ElapsedMilliseconds);
                return _result;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", method_name, ex);
                throw;
            }
        }
        
        #line default

#line 4 "NRT://ConcurrentDataCacheBase.cs"
        /// <summary>
        /// DataId is a read-only property, and its getter is logged with the same pattern as the
        /// methods under the name get_DataId.
        /// </summary>
        public System.Type DataId
        {
            get
            {
                const string method_name = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentIfcModelAggregatingProductsDataCache.get_DataId";
                var arguments_builder = new System.Text.StringBuilder();
                // No arguments are appended, so the Arguments placeholder receives the text of an
                // empty builder.
                _logger.Debug("{MethodName} is called {Arguments}", method_name, arguments_builder.ToString());

                Stopwatch _stopwatch = Stopwatch.StartNew();
                try
                {
                    // Read through the base-interface field, and the Type the wrapped cache
                    // reports is logged as the return value.
                    var _result = this.__item2.DataId;
                    _stopwatch.Stop();

                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", method_name, _result, _stopwatch.ElapsedMilliseconds);
                    return _result;
                }
                catch (Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", method_name, ex);
                    throw;
                }
            }
        }
        
        #line default
    }
}
