#nullable enable
namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    /// <summary>
    /// Логгер для <see cref="global::Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithConstructionDataCache"/>.
    /// </summary>
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
    [global::System.Diagnostics.DebuggerStepThrough]
    internal sealed class CallLoggerForConcurrentProductsWithConstructionDataCache
        : global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Constructions.ProductsWithConstructionData>
    {
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;

        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.Constructions.ProductsWithConstructionData> __item1;

        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;

        private readonly global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Constructions.ProductsWithConstructionData> __item3;

        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.Constructions.ProductsWithConstructionData> __item4;

        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;

        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        private event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? __DataCacheEntryRequested;

        /// <inheritdoc/>
        event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Constructions.ProductsWithConstructionData>.DataCacheEntryRequested
        {
            add
            {
                const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithConstructionDataCache.add_DataCacheEntryRequested";
                System.Text.StringBuilder __argumentsValue = new System.Text.StringBuilder();
                __argumentsValue.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");

                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsValue.ToString());

                var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

                try
                {
                    this.__DataCacheEntryRequested += value;
                    __stopwatch.Stop();

                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
                }
                catch (global::System.Exception __ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                    throw;
                }
            }

            remove
            {
                const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithConstructionDataCache.remove_DataCacheEntryRequested";
                System.Text.StringBuilder __argumentsValue = new System.Text.StringBuilder();
                __argumentsValue.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");

                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsValue.ToString());
                var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

                try
                {
                    this.__DataCacheEntryRequested -= value;
                    __stopwatch.Stop();

                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
                }
                catch (global::System.Exception __ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                    throw;
                }
            }
        }

        private void __ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventArgs eventArgs)
        {
            this.__DataCacheEntryRequested?.Invoke(eventArgs);
        }

        internal CallLoggerForConcurrentProductsWithConstructionDataCache(object __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            this._logger = logger;

            __item0 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;

            __item1 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.Constructions.ProductsWithConstructionData>)__value;

            __item2 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;

            __item3 = (global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Constructions.ProductsWithConstructionData>)__value;

            __item4 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.Constructions.ProductsWithConstructionData>)__value;

            __item5 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;
            __item3.DataCacheEntryRequested += __ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested;
        }

        global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry? global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithConstructionDataCache.GetCacheEntryOrNull";
            System.Text.StringBuilder __argumentsValue = new System.Text.StringBuilder();
            __argumentsValue.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsValue.ToString());
            var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

            try
            {
                var __result = this.__item0.GetCacheEntryOrNull(instanceId);
                __stopwatch.Stop();

                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }

        /// <inheritdoc/>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Constructions.ProductsWithConstructionData>? GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithConstructionDataCache.GetCacheEntryOrNull";
            System.Text.StringBuilder __argumentsValue = new System.Text.StringBuilder();
            __argumentsValue.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsValue.ToString());
            var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

            try
            {
                var __result = this.__item1.GetCacheEntryOrNull(instanceId);
                __stopwatch.Stop();

                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }

        /// <inheritdoc/>
        public bool ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithConstructionDataCache.ContainsDataEntry";
            System.Text.StringBuilder __argumentsValue = new System.Text.StringBuilder();
            __argumentsValue.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsValue.ToString());
            var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

            try
            {
                var __result = this.__item2.ContainsDataEntry(instanceId);
                __stopwatch.Stop();

                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }

        /// <inheritdoc/>
        public void EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithConstructionDataCache.EnsureCacheEntryCreated";
            System.Text.StringBuilder __argumentsValue = new System.Text.StringBuilder();
            __argumentsValue.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsValue.ToString());
            var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

            try
            {
                this.__item3.EnsureCacheEntryCreated(id);
                __stopwatch.Stop();

                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }

        /// <inheritdoc/>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Constructions.ProductsWithConstructionData> PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id, global::Eldeza.ModelsRepository.DataCache.Constructions.ProductsWithConstructionData dataCache)
        {
            const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithConstructionDataCache.PushData";
            System.Text.StringBuilder __argumentsValue = new System.Text.StringBuilder();
            __argumentsValue.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            __argumentsValue.Append($"Eldeza.ModelsRepository.DataCache.Constructions.ProductsWithConstructionData dataCache = {dataCache} ");

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsValue.ToString());
            var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

            try
            {
                var __result = this.__item3.PushData(id, dataCache);
                __stopwatch.Stop();

                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }

        /// <inheritdoc/>
        public void UpdateData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Constructions.ProductsWithConstructionData> entry, global::Eldeza.ModelsRepository.DataCache.Constructions.ProductsWithConstructionData dataCache)
        {
            const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithConstructionDataCache.UpdateData";
            System.Text.StringBuilder __argumentsValue = new System.Text.StringBuilder();
            __argumentsValue.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Constructions.ProductsWithConstructionData> entry = {entry} ");
            __argumentsValue.Append($"Eldeza.ModelsRepository.DataCache.Constructions.ProductsWithConstructionData dataCache = {dataCache} ");

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsValue.ToString());
            var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

            try
            {
                this.__item3.UpdateData(entry, dataCache);
                __stopwatch.Stop();

                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }

        /// <inheritdoc/>
        public void ClearData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Constructions.ProductsWithConstructionData> entry)
        {
            const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithConstructionDataCache.ClearData";
            System.Text.StringBuilder __argumentsValue = new System.Text.StringBuilder();
            __argumentsValue.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Constructions.ProductsWithConstructionData> entry = {entry} ");

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsValue.ToString());
            var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

            try
            {
                this.__item3.ClearData(entry);
                __stopwatch.Stop();

                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }

        /// <inheritdoc/>
        public void ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithConstructionDataCache.ClearData";
            System.Text.StringBuilder __argumentsValue = new System.Text.StringBuilder();
            __argumentsValue.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsValue.ToString());
            var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

            try
            {
                this.__item3.ClearData(id);
                __stopwatch.Stop();

                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }

        /// <inheritdoc/>
        public void ForeachDataBasedOn<TCallContext>(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, global::System.Action<TCallContext, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Constructions.ProductsWithConstructionData>> handler, TCallContext callContext)
        {
            const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithConstructionDataCache.ForeachDataBasedOn";
            System.Text.StringBuilder __argumentsValue = new System.Text.StringBuilder();
            __argumentsValue.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            __argumentsValue.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Constructions.ProductsWithConstructionData>> handler = {handler} ");
            __argumentsValue.Append($"{typeof(TCallContext)} callContext = {callContext} ");

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsValue.ToString());
            var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

            try
            {
                this.__item3.ForeachDataBasedOn(instanceId, handler, callContext);
                __stopwatch.Stop();

                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }

        /// <inheritdoc/>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Constructions.ProductsWithConstructionData> GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithConstructionDataCache.GetOrAddDataCacheEntry";
            System.Text.StringBuilder __argumentsValue = new System.Text.StringBuilder();
            __argumentsValue.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsValue.ToString());
            var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

            try
            {
                var __result = this.__item4.GetOrAddDataCacheEntry(instanceId);
                __stopwatch.Stop();

                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }

        /// <inheritdoc/>
        public global::System.Type DataId
        {
            get
            {
                const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithConstructionDataCache.get_DataId";
                System.Text.StringBuilder __argumentsValue = new System.Text.StringBuilder();

                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsValue.ToString());
                var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

                try
                {
                    var __result = this.__item2.DataId;
                    __stopwatch.Stop();

                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (global::System.Exception __ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                    throw;
                }
            }
        }
    }
}
