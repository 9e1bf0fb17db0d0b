using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.DataCache.Implementation.Documentation
{
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    internal sealed class CallLoggerForConcurrentDocumentationRegisterContentDataCache : global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Documentation.DocumentationRegisterContent>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.Documentation.DocumentationRegisterContent>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.Documentation.DocumentationRegisterContent>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase, global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache
    {
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.Documentation.DocumentationRegisterContent> __item1;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;
        private readonly global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Documentation.DocumentationRegisterContent> __item3;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.Documentation.DocumentationRegisterContent> __item4;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;
        event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Documentation.DocumentationRegisterContent>.DataCacheEntryRequested
        {
            add
            {
                const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationRegisterContentDataCache.add_DataCacheEntryRequested";
                var stringBuilder = new global::System.Text.StringBuilder();
                stringBuilder.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}" , methodName, stringBuilder.ToString());
                global::System.Diagnostics.Stopwatch stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms" , methodName, stopwatch.ElapsedMilliseconds);
                }
                catch(global::System.Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}" , methodName, ex);
                    throw;
                }
            }
        
            remove
            {
                const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationRegisterContentDataCache.remove_DataCacheEntryRequested";
                var stringBuilder = new global::System.Text.StringBuilder();
                stringBuilder.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}" , methodName, stringBuilder.ToString());
                global::System.Diagnostics.Stopwatch stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms" , methodName, stopwatch.ElapsedMilliseconds);
                }
                catch(global::System.Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}" , methodName, ex);
                    throw;
                }
            }
        }
        
        private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventArgs eventArgs)
        {
            Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
        }
        private event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
        internal CallLoggerForConcurrentDocumentationRegisterContentDataCache(object __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;
            __item1 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.Documentation.DocumentationRegisterContent>)__value;
            __item2 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;
            __item3 = (global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Documentation.DocumentationRegisterContent>)__value;
            __item4 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.Documentation.DocumentationRegisterContent>)__value;
            __item5 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;
            __item3.DataCacheEntryRequested += 
                new global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler(
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested);
        }
        global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationRegisterContentDataCache.GetCacheEntryOrNull";
            var stringBuilder = new global::System.Text.StringBuilder();
            stringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}" , methodName, stringBuilder.ToString());
            global::System.Diagnostics.Stopwatch stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var returnValue = __item0.GetCacheEntryOrNull(instanceId);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms" , methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch(global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}" , methodName, ex);
                throw;
            }
        }
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.DocumentationRegisterContent> GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationRegisterContentDataCache.GetCacheEntryOrNull";
            var stringBuilder = new global::System.Text.StringBuilder();
            stringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}" , methodName, stringBuilder.ToString());
            global::System.Diagnostics.Stopwatch stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var returnValue = __item1.GetCacheEntryOrNull(instanceId);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms" , methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch(global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}" , methodName, ex);
                throw;
            }
        }
        public bool ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationRegisterContentDataCache.ContainsDataEntry";
            var stringBuilder = new global::System.Text.StringBuilder();
            stringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}" , methodName, stringBuilder.ToString());
            global::System.Diagnostics.Stopwatch stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var returnValue = __item2.ContainsDataEntry(instanceId);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms" , methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch(global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}" , methodName, ex);
                throw;
            }
        }
        public void EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationRegisterContentDataCache.EnsureCacheEntryCreated";
            var stringBuilder = new global::System.Text.StringBuilder();
            stringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}" , methodName, stringBuilder.ToString());
            global::System.Diagnostics.Stopwatch stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item3.EnsureCacheEntryCreated(id);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms" , methodName, stopwatch.ElapsedMilliseconds);
            }
            catch(global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}" , methodName, ex);
                throw;
            }
        }
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.DocumentationRegisterContent> PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id, global::Eldeza.ModelsRepository.DataCache.Documentation.DocumentationRegisterContent dataCache)
        {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationRegisterContentDataCache.PushData";
            var stringBuilder = new global::System.Text.StringBuilder();
            stringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            stringBuilder.Append($"Eldeza.ModelsRepository.DataCache.Documentation.DocumentationRegisterContent dataCache = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}" , methodName, stringBuilder.ToString());
            global::System.Diagnostics.Stopwatch stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var returnValue = __item3.PushData(id, dataCache);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms" , methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch(global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}" , methodName, ex);
                throw;
            }
        }
        public void UpdateData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.DocumentationRegisterContent> entry, global::Eldeza.ModelsRepository.DataCache.Documentation.DocumentationRegisterContent dataCache)
        {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationRegisterContentDataCache.UpdateData";
            var stringBuilder = new global::System.Text.StringBuilder();
            stringBuilder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.DocumentationRegisterContent> entry = {entry} ");
            stringBuilder.Append($"Eldeza.ModelsRepository.DataCache.Documentation.DocumentationRegisterContent dataCache = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}" , methodName, stringBuilder.ToString());
            global::System.Diagnostics.Stopwatch stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item3.UpdateData(entry, dataCache);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms" , methodName, stopwatch.ElapsedMilliseconds);
            }
            catch(global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}" , methodName, ex);
                throw;
            }
        }
        public void ClearData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.DocumentationRegisterContent> entry)
        {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationRegisterContentDataCache.ClearData";
            var stringBuilder = new global::System.Text.StringBuilder();
            stringBuilder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.DocumentationRegisterContent> entry = {entry} ");
            _logger.Debug("{MethodName} is called {Arguments}" , methodName, stringBuilder.ToString());
            global::System.Diagnostics.Stopwatch stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item3.ClearData(entry);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms" , methodName, stopwatch.ElapsedMilliseconds);
            }
            catch(global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}" , methodName, ex);
                throw;
            }
        }
        public void ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationRegisterContentDataCache.ClearData";
            var stringBuilder = new global::System.Text.StringBuilder();
            stringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}" , methodName, stringBuilder.ToString());
            global::System.Diagnostics.Stopwatch stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item3.ClearData(id);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms" , methodName, stopwatch.ElapsedMilliseconds);
            }
            catch(global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}" , methodName, ex);
                throw;
            }
        }
        public void ForeachDataBasedOn<TCallContext>(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, global::System.Action<TCallContext, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.DocumentationRegisterContent>> handler, TCallContext callContext)
        {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationRegisterContentDataCache.ForeachDataBasedOn";
            var stringBuilder = new global::System.Text.StringBuilder();
            stringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            stringBuilder.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.DocumentationRegisterContent>> handler = {handler} ");
            stringBuilder.Append($"{typeof(TCallContext)} callContext = {callContext} ");
            _logger.Debug("{MethodName} is called {Arguments}" , methodName, stringBuilder.ToString());
            global::System.Diagnostics.Stopwatch stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item3.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms" , methodName, stopwatch.ElapsedMilliseconds);
            }
            catch(global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}" , methodName, ex);
                throw;
            }
        }
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.DocumentationRegisterContent> GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationRegisterContentDataCache.GetOrAddDataCacheEntry";
            var stringBuilder = new global::System.Text.StringBuilder();
            stringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}" , methodName, stringBuilder.ToString());
            global::System.Diagnostics.Stopwatch stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var returnValue = __item4.GetOrAddDataCacheEntry(instanceId);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms" , methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch(global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}" , methodName, ex);
                throw;
            }
        }
        public global::System.Type DataId
        {
            get
            {
                const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationRegisterContentDataCache.get_DataId";
                var stringBuilder = new global::System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}" , methodName, stringBuilder.ToString());
                global::System.Diagnostics.Stopwatch stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var returnValue = __item2.DataId;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms" , methodName, returnValue, stopwatch.ElapsedMilliseconds);
                    return returnValue;
                }
                catch(global::System.Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}" , methodName, ex);
                    throw;
                }
            }
        }
    }
}
