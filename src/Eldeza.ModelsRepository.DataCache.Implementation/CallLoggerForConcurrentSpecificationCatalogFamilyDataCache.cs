/*
 * Wraps one cache object and forwards each of its methods and the DataId property to it. Every
 * forwarded call is logged at debug level with its arguments, its return value if it has one, and
 * the milliseconds measured by a Stopwatch. Any exception is logged at warning level and rethrown
 * unchanged. The constructor casts the single wrapped object once to each interface and keeps a
 * typed reference per interface, so each member calls through the reference whose interface
 * declares it. The DataCacheEntryRequested event is relayed rather than forwarded: the constructor
 * subscribes a private handler to the wrapped object's event, and that handler re-raises it to
 * whoever subscribed to this wrapper.
 */
#nullable enable
#pragma warning disable CS8603

using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    /// <summary>
    /// Представляет логгер по вызову методов типа <see cref="global::Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationCatalogFamilyDataCache"/>
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::Eldeza.Interceptors.InterceptorProxyClass()]
    internal sealed class CallLoggerForConcurrentSpecificationCatalogFamilyDataCache : global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.BasicData.Specification.ISpecificationCatalog>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.BasicData.Specification.ISpecificationCatalog>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.BasicData.Specification.ISpecificationCatalog>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase, global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache
    {
        /// <summary>
        /// Typed view of the wrapped object, used only by the explicit non-generic
        /// GetCacheEntryOrNull. All these fields hold the same instance, so a call through any of
        /// them reaches the same state.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;

        /// <summary>
        /// Typed view used by the public generic GetCacheEntryOrNull overload.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.BasicData.Specification.ISpecificationCatalog> __item1;

        /// <summary>
        /// Typed view used by ContainsDataEntry and the DataId getter.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;

        /// <summary>
        /// Typed view carrying most traffic: the event subscription made in the constructor, and
        /// EnsureCacheEntryCreated, PushData, UpdateData, both ClearData overloads and
        /// ForeachDataBasedOn.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.BasicData.Specification.ISpecificationCatalog> __item3;

        /// <summary>
        /// Typed view used only by GetOrAddDataCacheEntry.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.BasicData.Specification.ISpecificationCatalog> __item4;

        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;

        /// <summary>
        /// Receives every call, return and exception record written by this wrapper; it is checked
        /// for null in the constructor.
        /// </summary>
        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        /// <summary>
        /// Holds the handlers subscribed through this wrapper. It is separate from the wrapped
        /// object's own event, so subscribers are attached here and never directly to the inner
        /// cache.
        /// </summary>
        private event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;

        /// <summary>
        /// Explicit accessors exist so that subscribing and unsubscribing are logged like any other
        /// call. They change only this wrapper's own invocation list.
        /// </summary>
        event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.BasicData.Specification.ISpecificationCatalog>.DataCacheEntryRequested
        {
            add
            {
                var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationCatalogFamilyDataCache.add_DataCacheEntryRequested";
                var arguments = new global::System.Text.StringBuilder();
                // A null handler interpolates as empty text, so the logged line then ends in
                // "value = ".
                arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                // The stopwatch times only the delegate combine below, not the logging before it.
                var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Combining with a null handler leaves the list unchanged, as Delegate.Combine
                    // returns the other operand.
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                }
                catch (global::System.Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                    // A bare throw keeps the original stack trace after the warning is written.
                    throw;
                }
            }
            remove
            {
                var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationCatalogFamilyDataCache.remove_DataCacheEntryRequested";
                var arguments = new global::System.Text.StringBuilder();
                arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Removing a handler that was never added leaves the list unchanged and does
                    // not throw.
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                }
                catch (global::System.Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Bridge handler attached to the wrapped cache's event. It passes the same event-args
        /// object on to this wrapper's subscribers.
        /// </summary>
        private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventArgs eventArgs)
        {
            // The null-conditional call makes this a no-op while nobody has subscribed to the
            // wrapper. Events the inner cache raises during that time reach no one.
            Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
        }

        /// <summary>
        /// The wrapped object must implement all six interfaces. Otherwise one of the casts below
        /// throws InvalidCastException and no wrapper is created.
        /// </summary>
        internal CallLoggerForConcurrentSpecificationCatalogFamilyDataCache(object __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            // These null checks must come before the casts. Casting null to an interface succeeds,
            // so without them a null value would only fail later, on the first forwarded call.
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;
            __item1 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.BasicData.Specification.ISpecificationCatalog>)__value;
            __item2 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;
            __item3 = (global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.BasicData.Specification.ISpecificationCatalog>)__value;
            __item4 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.BasicData.Specification.ISpecificationCatalog>)__value;
            __item5 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;
#pragma warning disable CS8601
            // The handler delegate references this wrapper, so the wrapped cache keeps the wrapper
            // reachable while the subscription stands. It is made last, once all fields are
            // assigned.
            __item3.DataCacheEntryRequested += Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested;
#pragma warning restore CS8601
        }

        /// <summary>
        /// Возвращает входящую в состав подмножества <br/>- <see
        /// cref="global::Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationCatalogFamilyDataCache"/> <br/>- <see
        /// cref="global::Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationCatalogFamilyDataCache"/> <br/>- <see
        /// cref="global::Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationCatalogFamilyDataCache"/> <br/>- <see
        /// cref="global::Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationCatalogFamilyDataCache"/> <br/>- <see
        /// cref="global::Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationCatalogFamilyDataCache"/> <br/>- <see
        /// cref="global::Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationCatalogFamilyDataCache"/> <br/>- <see
        /// cref="global::Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationCatalogFamilyDataCache"/> <br/>-
        /// элемент данного кэша,содержащий данные по указанному <paramref name="instanceId"/>
        /// </summary>
#pragma warning disable CS8609
        /// <param name="instanceId">Идентификатор данных</param>
        global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry? global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
#pragma warning restore CS8609
        {
            // Both GetCacheEntryOrNull overloads log this same name. This explicit one is reached
            // only through a non-generic IConcurrentDataCache reference.
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationCatalogFamilyDataCache.GetCacheEntryOrNull";
            var arguments = new global::System.Text.StringBuilder();
            // The identifier is rendered through its ToString. The trailing space matches every
            // other argument fragment, so several fragments concatenate readably.
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
#pragma warning disable CS8603
                // Returns the non-generic entry, or null when the wrapped cache has none for this
                // identifier. A null result is still logged and returned as is.
                var __retVal = __item0.GetCacheEntryOrNull(instanceId);
#pragma warning restore CS8603
                stopwatch.Stop();
                // The return value goes to the logger as a structured property, not preformatted
                // text, so its rendering depends on the logger.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __retVal, stopwatch.ElapsedMilliseconds);
                return __retVal;
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }

        /// <summary>
        /// Возвращает входящую в состав подмножества <br/>- <see
        /// cref="global::Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationCatalogFamilyDataCache"/> <br/>-
        /// элемент данного кэша,содержащий данные по указанному <paramref name="instanceId"/>
        /// </summary>
#pragma warning disable CS8609
        /// <param name="instanceId">Идентификатор данных</param>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.BasicData.Specification.ISpecificationCatalog>? GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
#pragma warning restore CS8609
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationCatalogFamilyDataCache.GetCacheEntryOrNull";
            var arguments = new global::System.Text.StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
#pragma warning disable CS8603
                // The public overload returns the entry typed to the catalog. It goes through a
                // different interface reference than the explicit one but reaches the same object.
                var __retVal = __item1.GetCacheEntryOrNull(instanceId);
#pragma warning restore CS8603
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __retVal, stopwatch.ElapsedMilliseconds);
                return __retVal;
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }

        /// <summary>
        /// Возвращает значение, указывающее, содержит ли данный кэш данные с указанным
        /// идентификатором
        /// </summary>
        /// <param name="instanceId">Идентификатор искомых данных</param>
        public bool ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationCatalogFamilyDataCache.ContainsDataEntry";
            var arguments = new global::System.Text.StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Forwards through the base-interface view. The boolean result is logged before
                // being returned.
                var __retVal = __item2.ContainsDataEntry(instanceId);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __retVal, stopwatch.ElapsedMilliseconds);
                return __retVal;
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }

        /// <summary>
        /// Выполняет попытку создания элемента кэша данных по заданному идентификатору,если в
        /// этом нет необходимости (элемент уже создан),то ничего не делает
        /// </summary>
        /// <param name="id">Идентификатор, по которому ищется элемент</param>
        public void EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationCatalogFamilyDataCache.EnsureCacheEntryCreated";
            var arguments = new global::System.Text.StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The method returns nothing, so the success record below carries only the elapsed
                // time.
                __item3.EnsureCacheEntryCreated(id);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }

        /// <summary>
        /// Добавляет данные в кэш по идентификатору сущности,содержащей данные
        /// </summary>
#pragma warning disable CS8609
        /// <param name="id">Идентификатор, которым метятся данные</param>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.BasicData.Specification.ISpecificationCatalog> PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id, global::Eldeza.ModelsRepository.BasicData.Specification.ISpecificationCatalog dataCache)
#pragma warning restore CS8609
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationCatalogFamilyDataCache.PushData";
            var arguments = new global::System.Text.StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            // Each argument adds its own fragment, so the logged text reads "…InstanceId id = X
            // …ISpecificationCatalog dataCache = Y " in parameter order.
            arguments.Append($"Eldeza.ModelsRepository.BasicData.Specification.ISpecificationCatalog dataCache = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The entry returned by the wrapped cache is passed back unchanged, so callers may
                // use it with UpdateData or ClearData here.
                var __retVal = __item3.PushData(id, dataCache);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __retVal, stopwatch.ElapsedMilliseconds);
                return __retVal;
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }

        /// <summary>
        /// Изменяет данные в кэше
        /// </summary>
        public void UpdateData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.BasicData.Specification.ISpecificationCatalog> entry, global::Eldeza.ModelsRepository.BasicData.Specification.ISpecificationCatalog dataCache)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationCatalogFamilyDataCache.UpdateData";
            var arguments = new global::System.Text.StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.BasicData.Specification.ISpecificationCatalog> entry = {entry} ");
            arguments.Append($"Eldeza.ModelsRepository.BasicData.Specification.ISpecificationCatalog dataCache = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The entry and data are passed through untouched; any validation of them happens
                // in the wrapped cache.
                __item3.UpdateData(entry, dataCache);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        /// <summary>
        /// Очищает данные кэш
        /// </summary>
        public void ClearData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.BasicData.Specification.ISpecificationCatalog> entry)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationCatalogFamilyDataCache.ClearData";
            var arguments = new global::System.Text.StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.BasicData.Specification.ISpecificationCatalog> entry = {entry} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // This ClearData overload logs the same method name as the identifier overload.
                // Only the argument text ("entry = " versus "id = ") shows which one ran.
                __item3.ClearData(entry);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        /// <summary>
        /// Очищает данные в данный кэш по идентификатору
        /// </summary>
        public void ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationCatalogFamilyDataCache.ClearData";
            var arguments = new global::System.Text.StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Clears by identifier, leaving it to the wrapped cache to locate the entry.
                __item3.ClearData(id);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }

        /// <summary>
        /// Выполняет цикл по всем сущностям,содержащим данные, с целью выполнить произвольные
        /// действия
        /// </summary>
        /// <param name="instanceId">Идентификатор записи</param>
        /// <param name="handler">Метод, вызываемый на каждой сущности</param>
        /// <param name="callContext">Контекст, передаваемый в обработчик из последнего параметра</param>
        public void ForeachDataBasedOn<TCallContext>(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, global::System.Action<TCallContext, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.BasicData.Specification.ISpecificationCatalog>> handler, TCallContext callContext)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationCatalogFamilyDataCache.ForeachDataBasedOn";
            var arguments = new global::System.Text.StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            arguments.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.BasicData.Specification.ISpecificationCatalog>> handler = {handler} ");
            // typeof(TCallContext) prints the closed runtime type, so an int context logs as
            // "System.Int32 callContext = 5 ".
            arguments.Append($"{typeof(TCallContext)} callContext = {callContext} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The wrapped cache runs the handler, so the measured time includes every handler
                // invocation. An exception from the handler that propagates out is logged here as
                // this method's failure.
                __item3.ForeachDataBasedOn(instanceId, handler, callContext);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }

        /// <summary>
        /// Возвращает входящую в состав подмножества <br/>- <see
        /// cref="global::Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationCatalogFamilyDataCache"/> <br/>-
        /// элемент данного кэша,содержащий данные по указанному <paramref name="instanceId"/>
        /// </summary>
#pragma warning disable CS8609
        /// <param name="instanceId">Идентификатор данных</param>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.BasicData.Specification.ISpecificationCatalog> GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
#pragma warning restore CS8609
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationCatalogFamilyDataCache.GetOrAddDataCacheEntry";
            var arguments = new global::System.Text.StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The returned entry is never null in the declared signature. Whether it was
                // created or already existed is decided inside the wrapped cache.
                var __retVal = __item4.GetOrAddDataCacheEntry(instanceId);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __retVal, stopwatch.ElapsedMilliseconds);
                return __retVal;
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }

        /// <summary>
        /// Идентификатор данных, хранимых в кэше
        /// </summary>
        public global::System.Type DataId
        {
            // Property reads are logged like method calls, so each access to DataId writes two
            // debug records.
            get
            {
                var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationCatalogFamilyDataCache.get_DataId";
                var arguments = new global::System.Text.StringBuilder();
                // The getter has no arguments, so the builder stays empty and Arguments logs as an
                // empty string.
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // The Type comes from the wrapped object and is returned as is.
                    var __retVal = __item2.DataId;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __retVal, stopwatch.ElapsedMilliseconds);
                    return __retVal;
                }
                catch (global::System.Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                    throw;
                }
            }
        }
    }
}
