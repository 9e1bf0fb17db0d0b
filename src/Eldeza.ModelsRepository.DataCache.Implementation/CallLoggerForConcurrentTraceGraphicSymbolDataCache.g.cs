#nullable enable
namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    [System.Diagnostics.DebuggerStepThrough()]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
    internal sealed class CallLoggerForConcurrentTraceGraphicSymbolDataCache : global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.ITraceGraphicSymbolData>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.ITraceGraphicSymbolData>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.ITraceGraphicSymbolData>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase, global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache
    {
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<Eldeza.ModelsRepository.DataCache.ITraceGraphicSymbolData> __item1;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;
        private readonly global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.ITraceGraphicSymbolData> __item3;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.ITraceGraphicSymbolData> __item4;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;
        private event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
        event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.ITraceGraphicSymbolData>.DataCacheEntryRequested
        {
            add
            {
                string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTraceGraphicSymbolDataCache.add_DataCacheEntryRequested";
                var argsBuilder = new System.Text.StringBuilder();
                argsBuilder.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", MethodName, argsBuilder.ToString());
                var stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                    stopwatch.Stop();
                    global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", MethodName, stopwatch.ElapsedMilliseconds);
                }
                catch (System.Exception __ex)
                {
                    global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", MethodName, __ex);
                    throw;
                }

            }
            remove
            {
                string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTraceGraphicSymbolDataCache.remove_DataCacheEntryRequested";
                var argsBuilder = new System.Text.StringBuilder();
                argsBuilder.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", MethodName, argsBuilder.ToString());
                var stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
                    stopwatch.Stop();
                    global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", MethodName, stopwatch.ElapsedMilliseconds);
                }
                catch (System.Exception __ex)
                {
                    global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", MethodName, __ex);
                    throw;
                }

            }
        }
        private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventArgs eventArgs)
        {
            Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
        }

        internal CallLoggerForConcurrentTraceGraphicSymbolDataCache(object @__value, global::Prisarix.Common.Logging.ILogger @logger)
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(@__value, nameof(@__value));
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(@logger, nameof(@logger));
            this._logger = logger;
            __item0 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;
            __item1 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<Eldeza.ModelsRepository.DataCache.ITraceGraphicSymbolData>)__value;
            __item2 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;
            __item3 = (global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.ITraceGraphicSymbolData>)__value;
            __item4 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.ITraceGraphicSymbolData>)__value;
            __item5 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;
            __item3.DataCacheEntryRequested += new global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler(Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested);
        }

        global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTraceGraphicSymbolDataCache.GetCacheEntryOrNull";
            var argsBuilder = new System.Text.StringBuilder();
            argsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", MethodName, argsBuilder.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = __item0.GetCacheEntryOrNull(instanceId);
                stopwatch.Stop();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (System.Exception __ex)
            {
                global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", MethodName, __ex);
                throw;
            }

        }

        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ITraceGraphicSymbolData> GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTraceGraphicSymbolDataCache.GetCacheEntryOrNull";
            var argsBuilder = new System.Text.StringBuilder();
            argsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", MethodName, argsBuilder.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = __item1.GetCacheEntryOrNull(instanceId);
                stopwatch.Stop();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (System.Exception __ex)
            {
                global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", MethodName, __ex);
                throw;
            }

        }

        public bool ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTraceGraphicSymbolDataCache.ContainsDataEntry";
            var argsBuilder = new System.Text.StringBuilder();
            argsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", MethodName, argsBuilder.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = __item2.ContainsDataEntry(instanceId);
                stopwatch.Stop();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (System.Exception __ex)
            {
                global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", MethodName, __ex);
                throw;
            }

        }

        public void EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTraceGraphicSymbolDataCache.EnsureCacheEntryCreated";
            var argsBuilder = new System.Text.StringBuilder();
            argsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", MethodName, argsBuilder.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item3.EnsureCacheEntryCreated(id);
                stopwatch.Stop();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", MethodName, stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception __ex)
            {
                global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", MethodName, __ex);
                throw;
            }

        }

        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ITraceGraphicSymbolData> PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id, global::Eldeza.ModelsRepository.DataCache.ITraceGraphicSymbolData dataCache)
        {
            string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTraceGraphicSymbolDataCache.PushData";
            var argsBuilder = new System.Text.StringBuilder();
            argsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            argsBuilder.Append($"Eldeza.ModelsRepository.DataCache.ITraceGraphicSymbolData dataCache = {dataCache} ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", MethodName, argsBuilder.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = __item3.PushData(id, dataCache);
                stopwatch.Stop();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (System.Exception __ex)
            {
                global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", MethodName, __ex);
                throw;
            }

        }

        public void UpdateData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ITraceGraphicSymbolData> entry, global::Eldeza.ModelsRepository.DataCache.ITraceGraphicSymbolData dataCache)
        {
            string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTraceGraphicSymbolDataCache.UpdateData";
            var argsBuilder = new System.Text.StringBuilder();
            argsBuilder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ITraceGraphicSymbolData> entry = {entry} ");
            argsBuilder.Append($"Eldeza.ModelsRepository.DataCache.ITraceGraphicSymbolData dataCache = {dataCache} ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", MethodName, argsBuilder.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item3.UpdateData(entry, dataCache);
                stopwatch.Stop();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", MethodName, stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception __ex)
            {
                global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", MethodName, __ex);
                throw;
            }

        }

        public void ClearData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ITraceGraphicSymbolData> entry)
        {
            string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTraceGraphicSymbolDataCache.ClearData";
            var argsBuilder = new System.Text.StringBuilder();
            argsBuilder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ITraceGraphicSymbolData> entry = {entry} ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", MethodName, argsBuilder.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item3.ClearData(entry);
                stopwatch.Stop();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", MethodName, stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception __ex)
            {
                global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", MethodName, __ex);
                throw;
            }

        }

        public void ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTraceGraphicSymbolDataCache.ClearData";
            var argsBuilder = new System.Text.StringBuilder();
            argsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", MethodName, argsBuilder.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item3.ClearData(id);
                stopwatch.Stop();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", MethodName, stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception __ex)
            {
                global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", MethodName, __ex);
                throw;
            }

        }

        public void ForeachDataBasedOn<TCallContext>(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, System.Action<TCallContext, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ITraceGraphicSymbolData>> handler, TCallContext callContext)
        {
            string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTraceGraphicSymbolDataCache.ForeachDataBasedOn";
            var argsBuilder = new System.Text.StringBuilder();
            argsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            argsBuilder.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ITraceGraphicSymbolData>> handler = {handler} ");
            argsBuilder.Append($"{typeof(TCallContext)} callContext = {callContext} ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", MethodName, argsBuilder.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item3.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);
                stopwatch.Stop();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", MethodName, stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception __ex)
            {
                global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", MethodName, __ex);
                throw;
            }

        }

        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ITraceGraphicSymbolData> GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTraceGraphicSymbolDataCache.GetOrAddDataCacheEntry";
            var argsBuilder = new System.Text.StringBuilder();
            argsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", MethodName, argsBuilder.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = __item4.GetOrAddDataCacheEntry(instanceId);
                stopwatch.Stop();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (System.Exception __ex)
            {
                global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", MethodName, __ex);
                throw;
            }

        }

        public System.Type DataId
        {
            get
            {
                string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTraceGraphicSymbolDataCache.get_DataId";
                var argsBuilder = new System.Text.StringBuilder();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", MethodName, argsBuilder.ToString());
                var stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var result = __item2.DataId;
                    stopwatch.Stop();
                    global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
                }
                catch (System.Exception __ex)
                {
                    global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", MethodName, __ex);
                    throw;
                }

            }
        }


    }
}
