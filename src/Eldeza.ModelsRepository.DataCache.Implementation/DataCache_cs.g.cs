namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    using Eldeza.ModelsRepository.DataCache;
    using Eldeza.ModelsRepository.DataProvider;
    using Prisarix.Common.Logging;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Immutable;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Text;
    
    [DebuggerStepThrough]
    [Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    internal sealed class CallLoggerForConcurrentProductInstancesOnViewWithMultipleDwgViewLayoutsDataCache :
          IConcurrentDataCacheInternal<ProductInstancesOnViewWithMultipleDwgViewLayouts>
        , IConcurrentDataCacheWithCreation<ProductInstancesOnViewWithMultipleDwgViewLayouts>
        , IConcurrentDataCache<ProductInstancesOnViewWithMultipleDwgViewLayouts>
        , IConcurrentDataCacheBase
        , IConcurrentSimpleDataCache
        , IConcurrentDataCache
    {
        private readonly IConcurrentDataCache __item0;
        private readonly IConcurrentDataCache<ProductInstancesOnViewWithMultipleDwgViewLayouts> __item1;
        private readonly IConcurrentDataCacheBase __item2;
        private readonly IConcurrentDataCacheInternal<ProductInstancesOnViewWithMultipleDwgViewLayouts> __item3;
        private readonly IConcurrentDataCacheWithCreation<ProductInstancesOnViewWithMultipleDwgViewLayouts> __item4;
        private readonly IConcurrentSimpleDataCache __item5;
    
        private readonly ILogger _logger;
    
        private event InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
        event InitializeDataCacheEventHandler IConcurrentDataCacheInternal<ProductInstancesOnViewWithMultipleDwgViewLayouts>.DataCacheEntryRequested { 
            add {  
                const string CALLED_METHOD_NAME = $"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(ModelsRepository.DataCache)}.{nameof(ModelsRepository.DataCache.Implementation)}.{nameof(ConcurrentProductInstancesOnViewWithMultipleDwgViewLayoutsDataCache)}.add_{nameof(IConcurrentDataCacheInternal<ProductInstancesOnViewWithMultipleDwgViewLayouts>.DataCacheEntryRequested)}";
                var stringBuilder = new StringBuilder();
                stringBuilder.Append($"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(ModelsRepository.DataCache)}.{nameof(ModelsRepository.DataCache.Implementation)}.{nameof(InitializeDataCacheEventHandler)}? {nameof(value)} = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", CALLED_METHOD_NAME, stringBuilder.ToString());
                var stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try {
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", CALLED_METHOD_NAME, stopwatch.ElapsedMilliseconds);
                }
                catch (Exception exception) {
                    _logger.Warning("{MethodName} throws {@Exception}", CALLED_METHOD_NAME, exception);
                    throw;
                }
            }
            remove {  
                const string CALLED_METHOD_NAME = $"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(ModelsRepository.DataCache)}.{nameof(ModelsRepository.DataCache.Implementation)}.{nameof(ConcurrentProductInstancesOnViewWithMultipleDwgViewLayoutsDataCache)}.remove_{nameof(IConcurrentDataCacheInternal<ProductInstancesOnViewWithMultipleDwgViewLayouts>.DataCacheEntryRequested)}";
                var stringBuilder = new StringBuilder();
                stringBuilder.Append($"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(ModelsRepository.DataCache)}.{nameof(ModelsRepository.DataCache.Implementation)}.{nameof(InitializeDataCacheEventHandler)}? {nameof(value)} = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", CALLED_METHOD_NAME, stringBuilder.ToString());
                var stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try {
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", CALLED_METHOD_NAME, stopwatch.ElapsedMilliseconds);
                }
                catch (Exception exception) {
                    _logger.Warning("{MethodName} throws {@Exception}", CALLED_METHOD_NAME, exception);
                    throw;
                }
            }
        }
    
        private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs) {
                Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
        }
    
        internal CallLoggerForConcurrentProductInstancesOnViewWithMultipleDwgViewLayoutsDataCache(object __value, ILogger logger) {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = (IConcurrentDataCache)__value;
            __item1 = (IConcurrentDataCache<ProductInstancesOnViewWithMultipleDwgViewLayouts>)__value;
            __item2 = (IConcurrentDataCacheBase)__value;
            __item3 = (IConcurrentDataCacheInternal<ProductInstancesOnViewWithMultipleDwgViewLayouts>)__value;
            __item4 = (IConcurrentDataCacheWithCreation<ProductInstancesOnViewWithMultipleDwgViewLayouts>)__value;
            __item5 = (IConcurrentSimpleDataCache)__value;
            __item3.DataCacheEntryRequested += Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested;
        }
    
        IDataCacheEntry IConcurrentDataCache.GetCacheEntryOrNull(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId) {
            const string CALLED_METHOD_NAME = $"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(ModelsRepository.DataCache)}.{nameof(ModelsRepository.DataCache.Implementation)}.{nameof(ConcurrentProductInstancesOnViewWithMultipleDwgViewLayoutsDataCache)}.{nameof(IConcurrentDataCache.GetCacheEntryOrNull)}";
            var stringBuilder = new StringBuilder();
            stringBuilder.Append($"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(ModelsRepository.DataProvider)}.{nameof(ModelsRepository.DataProvider.InstanceId)} {nameof(instanceId)} = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", CALLED_METHOD_NAME, stringBuilder.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try {
                var __result = __item0.GetCacheEntryOrNull(instanceId);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", CALLED_METHOD_NAME, __result, stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception exception) {
                _logger.Warning("{MethodName} throws {@Exception}", CALLED_METHOD_NAME, exception);
                throw;
            }
        }
        public IDataCacheEntry<ProductInstancesOnViewWithMultipleDwgViewLayouts> GetCacheEntryOrNull(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId) {
            const string CALLED_METHOD_NAME = $"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(ModelsRepository.DataCache)}.{nameof(ModelsRepository.DataCache.Implementation)}.{nameof(ConcurrentProductInstancesOnViewWithMultipleDwgViewLayoutsDataCache)}.{nameof(IConcurrentDataCache<ProductInstancesOnViewWithMultipleDwgViewLayouts>.GetCacheEntryOrNull)}";
            var stringBuilder = new StringBuilder();
            stringBuilder.Append($"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(ModelsRepository.DataProvider)}.{nameof(ModelsRepository.DataProvider.InstanceId)} {nameof(instanceId)} = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", CALLED_METHOD_NAME, stringBuilder.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try {
                var __result = __item1.GetCacheEntryOrNull(instanceId);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", CALLED_METHOD_NAME, __result, stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception exception) {
                _logger.Warning("{MethodName} throws {@Exception}", CALLED_METHOD_NAME, exception);
                throw;
            }
        }
        public bool ContainsDataEntry(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId) {
            const string CALLED_METHOD_NAME = $"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(ModelsRepository.DataCache)}.{nameof(ModelsRepository.DataCache.Implementation)}.{nameof(ConcurrentProductInstancesOnViewWithMultipleDwgViewLayoutsDataCache)}.{nameof(IConcurrentDataCacheBase.ContainsDataEntry)}";
            var stringBuilder = new StringBuilder();
            stringBuilder.Append($"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(ModelsRepository.DataProvider)}.{nameof(ModelsRepository.DataProvider.InstanceId)} {nameof(instanceId)} = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", CALLED_METHOD_NAME, stringBuilder.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try {
                var __result = __item2.ContainsDataEntry(instanceId);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", CALLED_METHOD_NAME, __result, stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception exception) {
                _logger.Warning("{MethodName} throws {@Exception}", CALLED_METHOD_NAME, exception);
                throw;
            }
        }
        public void EnsureCacheEntryCreated(Eldeza.ModelsRepository.DataProvider.InstanceId id) {
            const string CALLED_METHOD_NAME = $"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(ModelsRepository.DataCache)}.{nameof(ModelsRepository.DataCache.Implementation)}.{nameof(ConcurrentProductInstancesOnViewWithMultipleDwgViewLayoutsDataCache)}.{nameof(IConcurrentDataCacheInternal<ProductInstancesOnViewWithMultipleDwgViewLayouts>.EnsureCacheEntryCreated)}";
            var stringBuilder = new StringBuilder();
            stringBuilder.Append($"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(ModelsRepository.DataProvider)}.{nameof(ModelsRepository.DataProvider.InstanceId)} {nameof(id)} = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", CALLED_METHOD_NAME, stringBuilder.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try {
                __item3.EnsureCacheEntryCreated(id);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", CALLED_METHOD_NAME, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception) {
                _logger.Warning("{MethodName} throws {@Exception}", CALLED_METHOD_NAME, exception);
                throw;
            }
        }
        public IDataCacheEntry<ProductInstancesOnViewWithMultipleDwgViewLayouts> PushData(Eldeza.ModelsRepository.DataProvider.InstanceId id, ModelsRepository.DataCache.ProductInstancesOnViewWithMultipleDwgViewLayouts dataCache) {
            const string CALLED_METHOD_NAME = $"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(ModelsRepository.DataCache)}.{nameof(ModelsRepository.DataCache.Implementation)}.{nameof(ConcurrentProductInstancesOnViewWithMultipleDwgViewLayoutsDataCache)}.{nameof(IConcurrentDataCacheInternal<ProductInstancesOnViewWithMultipleDwgViewLayouts>.PushData)}";
            var stringBuilder = new StringBuilder();
            stringBuilder.Append($"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(ModelsRepository.DataProvider)}.{nameof(ModelsRepository.DataProvider.InstanceId)} {nameof(id)} = {id} ");
            stringBuilder.Append($"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(ModelsRepository.DataCache)}.{nameof(ModelsRepository.DataCache.ProductInstancesOnViewWithMultipleDwgViewLayouts)} {nameof(dataCache)} = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", CALLED_METHOD_NAME, stringBuilder.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try {
                var __result = __item3.PushData(id, dataCache);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", CALLED_METHOD_NAME, __result, stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception exception) {
                _logger.Warning("{MethodName} throws {@Exception}", CALLED_METHOD_NAME, exception);
                throw;
            }
        }
        public void UpdateData(IDataCacheEntry<ModelsRepository.DataCache.ProductInstancesOnViewWithMultipleDwgViewLayouts> entry, ModelsRepository.DataCache.ProductInstancesOnViewWithMultipleDwgViewLayouts dataCache) {
            const string CALLED_METHOD_NAME = $"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(ModelsRepository.DataCache)}.{nameof(ModelsRepository.DataCache.Implementation)}.{nameof(ConcurrentProductInstancesOnViewWithMultipleDwgViewLayoutsDataCache)}.{nameof(IConcurrentDataCacheInternal<ProductInstancesOnViewWithMultipleDwgViewLayouts>.UpdateData)}";
            var stringBuilder = new StringBuilder();
            stringBuilder.Append($"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(ModelsRepository.DataCache)}.{nameof(IDataCacheEntry<ModelsRepository.DataCache.ProductInstancesOnViewWithMultipleDwgViewLayouts>)}<{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(ModelsRepository.DataCache)}.{nameof(ModelsRepository.DataCache.ProductInstancesOnViewWithMultipleDwgViewLayouts)}> {nameof(entry)} = {entry} ");
            stringBuilder.Append($"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(ModelsRepository.DataCache)}.{nameof(ModelsRepository.DataCache.ProductInstancesOnViewWithMultipleDwgViewLayouts)} {nameof(dataCache)} = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", CALLED_METHOD_NAME, stringBuilder.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try {
                __item3.UpdateData(entry, dataCache);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", CALLED_METHOD_NAME, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception) {
                _logger.Warning("{MethodName} throws {@Exception}", CALLED_METHOD_NAME, exception);
                throw;
            }
        }
        public void ClearData(IDataCacheEntry<ModelsRepository.DataCache.ProductInstancesOnViewWithMultipleDwgViewLayouts> entry) {
            const string CALLED_METHOD_NAME = $"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(ModelsRepository.DataCache)}.{nameof(ModelsRepository.DataCache.Implementation)}.{nameof(ConcurrentProductInstancesOnViewWithMultipleDwgViewLayoutsDataCache)}.{nameof(IConcurrentDataCacheInternal<ProductInstancesOnViewWithMultipleDwgViewLayouts>.ClearData)}";
            var stringBuilder = new StringBuilder();
            stringBuilder.Append($"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(ModelsRepository.DataCache)}.{nameof(IDataCacheEntry<ModelsRepository.DataCache.ProductInstancesOnViewWithMultipleDwgViewLayouts>)}<{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(ModelsRepository.DataCache)}.{nameof(ModelsRepository.DataCache.ProductInstancesOnViewWithMultipleDwgViewLayouts)}> {nameof(entry)} = {entry} ");
            _logger.Debug("{MethodName} is called {Arguments}", CALLED_METHOD_NAME, stringBuilder.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try {
                __item3.ClearData(entry);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", CALLED_METHOD_NAME, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception) {
                _logger.Warning("{MethodName} throws {@Exception}", CALLED_METHOD_NAME, exception);
                throw;
            }
        }
        public void ClearData(Eldeza.ModelsRepository.DataProvider.InstanceId id) {
            const string CALLED_METHOD_NAME = $"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(ModelsRepository.DataCache)}.{nameof(ModelsRepository.DataCache.Implementation)}.{nameof(ConcurrentProductInstancesOnViewWithMultipleDwgViewLayoutsDataCache)}.{nameof(IConcurrentDataCacheInternal<ProductInstancesOnViewWithMultipleDwgViewLayouts>.ClearData)}";
            var stringBuilder = new StringBuilder();
            stringBuilder.Append($"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(ModelsRepository.DataProvider)}.{nameof(ModelsRepository.DataProvider.InstanceId)} {nameof(id)} = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", CALLED_METHOD_NAME, stringBuilder.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try {
                __item3.ClearData(id);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", CALLED_METHOD_NAME, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception) {
                _logger.Warning("{MethodName} throws {@Exception}", CALLED_METHOD_NAME, exception);
                throw;
            }
        }
        public void ForeachDataBasedOn<TCallContext>(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, Action<TCallContext, IDataCacheEntry<ModelsRepository.DataCache.ProductInstancesOnViewWithMultipleDwgViewLayouts>> handler, TCallContext callContext) {
            const string CALLED_METHOD_NAME = $"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(ModelsRepository.DataCache)}.{nameof(ModelsRepository.DataCache.Implementation)}.{nameof(ConcurrentProductInstancesOnViewWithMultipleDwgViewLayoutsDataCache)}.{nameof(IConcurrentDataCacheInternal<ProductInstancesOnViewWithMultipleDwgViewLayouts>.ForeachDataBasedOn)}";
            var stringBuilder = new StringBuilder();
            stringBuilder.Append($"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(ModelsRepository.DataProvider)}.{nameof(ModelsRepository.DataProvider.InstanceId)} {nameof(instanceId)} = {instanceId} ");
            stringBuilder.Append($"{nameof(System)}.{nameof(Action)}<{nameof(TCallContext)}, {nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(ModelsRepository.DataCache)}.{nameof(IDataCacheEntry<ModelsRepository.DataCache.ProductInstancesOnViewWithMultipleDwgViewLayouts>)}<{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(ModelsRepository.DataCache)}.{nameof(ModelsRepository.DataCache.ProductInstancesOnViewWithMultipleDwgViewLayouts)}>> {nameof(handler)} = {handler} ");
            stringBuilder.Append($"{typeof(TCallContext)} {nameof(callContext)} = {callContext} ");
            _logger.Debug("{MethodName} is called {Arguments}", CALLED_METHOD_NAME, stringBuilder.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try {
                __item3.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", CALLED_METHOD_NAME, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception) {
                _logger.Warning("{MethodName} throws {@Exception}", CALLED_METHOD_NAME, exception);
                throw;
            }
        }
        public IDataCacheEntry<ProductInstancesOnViewWithMultipleDwgViewLayouts> GetOrAddDataCacheEntry(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId) {
            const string CALLED_METHOD_NAME = $"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(ModelsRepository.DataCache)}.{nameof(ModelsRepository.DataCache.Implementation)}.{nameof(ConcurrentProductInstancesOnViewWithMultipleDwgViewLayoutsDataCache)}.{nameof(IConcurrentDataCacheWithCreation<ProductInstancesOnViewWithMultipleDwgViewLayouts>.GetOrAddDataCacheEntry)}";
            var stringBuilder = new StringBuilder();
            stringBuilder.Append($"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(ModelsRepository.DataProvider)}.{nameof(ModelsRepository.DataProvider.InstanceId)} {nameof(instanceId)} = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", CALLED_METHOD_NAME, stringBuilder.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try {
                var __result = __item4.GetOrAddDataCacheEntry(instanceId);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", CALLED_METHOD_NAME, __result, stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception exception) {
                _logger.Warning("{MethodName} throws {@Exception}", CALLED_METHOD_NAME, exception);
                throw;
            }
        }
        public Type DataId {
            get {
                const string CALLED_METHOD_NAME = $"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(ModelsRepository.DataCache)}.{nameof(ModelsRepository.DataCache.Implementation)}.{nameof(ConcurrentProductInstancesOnViewWithMultipleDwgViewLayoutsDataCache)}.get_{nameof(IConcurrentSimpleDataCache.DataId)}";
                var stringBuilder = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", CALLED_METHOD_NAME, stringBuilder.ToString());
                var stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try {
                    var __result = __item2.DataId;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", CALLED_METHOD_NAME, __result, stopwatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (Exception exception) {
                    _logger.Warning("{MethodName} throws {@Exception}", CALLED_METHOD_NAME, exception);
                    throw;
                }
            }
        }
    }
}
