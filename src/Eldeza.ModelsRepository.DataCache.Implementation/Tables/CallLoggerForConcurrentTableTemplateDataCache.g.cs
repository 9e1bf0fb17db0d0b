namespace Eldeza.ModelsRepository.DataCache.Implementation.Tables
{
    [System.Diagnostics.DebuggerStepThrough]
    [Eldeza.Interceptors.InterceptorProxyClassAttribute]
    internal sealed class CallLoggerForConcurrentTableTemplateDataCache : IConcurrentDataCacheInternal<Eldeza.ModelsRepository.BasicData.Tables.TableTemplate>, Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<Eldeza.ModelsRepository.BasicData.Tables.TableTemplate>, Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<Eldeza.ModelsRepository.BasicData.Tables.TableTemplate>, Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase, Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache, Eldeza.ModelsRepository.DataCache.IConcurrentDataCache
    {
        internal CallLoggerForConcurrentTableTemplateDataCache(object __value, Prisarix.Common.Logging.ILogger logger)
        {
            Prisarix.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Prisarix.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = (Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;
            __item1 = (Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<Eldeza.ModelsRepository.BasicData.Tables.TableTemplate>)__value;
            __item2 = (Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;
            __item3 = (IConcurrentDataCacheInternal<Eldeza.ModelsRepository.BasicData.Tables.TableTemplate>)__value;
            __item4 = (Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<Eldeza.ModelsRepository.BasicData.Tables.TableTemplate>)__value;
            __item5 = (Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;
            __item3.DataCacheEntryRequested += this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested;
        }
        private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;
        private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<Eldeza.ModelsRepository.BasicData.Tables.TableTemplate> __item1;
        private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;
        private readonly IConcurrentDataCacheInternal<Eldeza.ModelsRepository.BasicData.Tables.TableTemplate> __item3;
        private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<Eldeza.ModelsRepository.BasicData.Tables.TableTemplate> __item4;
        private readonly Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;
        private readonly Prisarix.Common.Logging.ILogger _logger;
        Eldeza.ModelsRepository.DataCache.IDataCacheEntry Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Tables.ConcurrentTableTemplateDataCache.GetCacheEntryOrNull";
            var __arguments = new System.Text.StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(instanceId)} = {instanceId} ");
            Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __returnValue_671234ade9194169ac066c994434bdbe = __item0.GetCacheEntryOrNull(instanceId);
                __stopwatch.Stop();
                Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue_671234ade9194169ac066c994434bdbe, __stopwatch.ElapsedMilliseconds);
                return __returnValue_671234ade9194169ac066c994434bdbe;
            }
            catch (System.Exception __exception_c3b826b2b1d140e09e37728ceabc8dcd)
            {
                Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", __methodName, __exception_c3b826b2b1d140e09e37728ceabc8dcd);
                throw;
            }
        }

        public Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.BasicData.Tables.TableTemplate> GetCacheEntryOrNull(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Tables.ConcurrentTableTemplateDataCache.GetCacheEntryOrNull";
            var __arguments = new System.Text.StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(instanceId)} = {instanceId} ");
            Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __returnValue_83269b78f86f4d3bbb1f689642c96528 = __item1.GetCacheEntryOrNull(instanceId);
                __stopwatch.Stop();
                Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue_83269b78f86f4d3bbb1f689642c96528, __stopwatch.ElapsedMilliseconds);
                return __returnValue_83269b78f86f4d3bbb1f689642c96528;
            }
            catch (System.Exception __exception_ea11110b1a8e4e299cc4103ca56a39b3)
            {
                Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", __methodName, __exception_ea11110b1a8e4e299cc4103ca56a39b3);
                throw;
            }
        }

        public bool ContainsDataEntry(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Tables.ConcurrentTableTemplateDataCache.ContainsDataEntry";
            var __arguments = new System.Text.StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(instanceId)} = {instanceId} ");
            Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __returnValue_1b3184ff500b480b90546b66554b6fcb = __item2.ContainsDataEntry(instanceId);
                __stopwatch.Stop();
                Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue_1b3184ff500b480b90546b66554b6fcb, __stopwatch.ElapsedMilliseconds);
                return __returnValue_1b3184ff500b480b90546b66554b6fcb;
            }
            catch (System.Exception __exception_222e9f5ce0414276bf748abc52fabfb3)
            {
                Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", __methodName, __exception_222e9f5ce0414276bf748abc52fabfb3);
                throw;
            }
        }

        public void EnsureCacheEntryCreated(Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Tables.ConcurrentTableTemplateDataCache.EnsureCacheEntryCreated";
            var __arguments = new System.Text.StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(id)} = {id} ");
            Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item3.EnsureCacheEntryCreated(id);
                __stopwatch.Stop();
                Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception __exception_33c3a5acf1d14be09fcbe6e1823ba8c8)
            {
                Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", __methodName, __exception_33c3a5acf1d14be09fcbe6e1823ba8c8);
                throw;
            }
        }

        public Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.BasicData.Tables.TableTemplate> PushData(Eldeza.ModelsRepository.DataProvider.InstanceId id, Eldeza.ModelsRepository.BasicData.Tables.TableTemplate dataCache)
        {
            const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Tables.ConcurrentTableTemplateDataCache.PushData";
            var __arguments = new System.Text.StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(id)} = {id} ");
            __arguments.Append($"Eldeza.ModelsRepository.BasicData.Tables.TableTemplate {nameof(dataCache)} = {dataCache} ");
            Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __returnValue_8e26722925e744189fb3aa20127dc5a0 = __item3.PushData(id, dataCache);
                __stopwatch.Stop();
                Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue_8e26722925e744189fb3aa20127dc5a0, __stopwatch.ElapsedMilliseconds);
                return __returnValue_8e26722925e744189fb3aa20127dc5a0;
            }
            catch (System.Exception __exception_1dde211f8b1e4ab9a0916d6c8d1f72c0)
            {
                Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", __methodName, __exception_1dde211f8b1e4ab9a0916d6c8d1f72c0);
                throw;
            }
        }

        public void UpdateData(Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.BasicData.Tables.TableTemplate> entry, Eldeza.ModelsRepository.BasicData.Tables.TableTemplate dataCache)
        {
            const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Tables.ConcurrentTableTemplateDataCache.UpdateData";
            var __arguments = new System.Text.StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.BasicData.Tables.TableTemplate> {nameof(entry)} = {entry} ");
            __arguments.Append($"Eldeza.ModelsRepository.BasicData.Tables.TableTemplate {nameof(dataCache)} = {dataCache} ");
            Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item3.UpdateData(entry, dataCache);
                __stopwatch.Stop();
                Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception __exception_3fea25599ac14236b0479dd4f0222176)
            {
                Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", __methodName, __exception_3fea25599ac14236b0479dd4f0222176);
                throw;
            }
        }

        public void ClearData(Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.BasicData.Tables.TableTemplate> entry)
        {
            const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Tables.ConcurrentTableTemplateDataCache.ClearData";
            var __arguments = new System.Text.StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.BasicData.Tables.TableTemplate> {nameof(entry)} = {entry} ");
            Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item3.ClearData(entry);
                __stopwatch.Stop();
                Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception __exception_46f2ade1c6ed4344a23fd6f3a0c1a98b)
            {
                Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", __methodName, __exception_46f2ade1c6ed4344a23fd6f3a0c1a98b);
                throw;
            }
        }

        public void ClearData(Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Tables.ConcurrentTableTemplateDataCache.ClearData";
            var __arguments = new System.Text.StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(id)} = {id} ");
            Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item3.ClearData(id);
                __stopwatch.Stop();
                Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception __exception_369952b7488c41f18c16e2bdcba39b27)
            {
                Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", __methodName, __exception_369952b7488c41f18c16e2bdcba39b27);
                throw;
            }
        }

        public void ForeachDataBasedOn<TCallContext>(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, System.Action<TCallContext,Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.BasicData.Tables.TableTemplate>> handler, TCallContext callContext)
        {
            const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Tables.ConcurrentTableTemplateDataCache.ForeachDataBasedOn";
            var __arguments = new System.Text.StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(instanceId)} = {instanceId} ");
            __arguments.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.BasicData.Tables.TableTemplate>> {nameof(handler)} = {handler} ");
            __arguments.Append($"{typeof(TCallContext)} {nameof(callContext)} = {callContext} ");
            Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item3.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);
                __stopwatch.Stop();
                Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception __exception_daf2c382890d4310a9f28534f3cf1c2b)
            {
                Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", __methodName, __exception_daf2c382890d4310a9f28534f3cf1c2b);
                throw;
            }
        }
        event InitializeDataCacheEventHandler IConcurrentDataCacheInternal<Eldeza.ModelsRepository.BasicData.Tables.TableTemplate>.DataCacheEntryRequested
        {
            add
            {
                const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Tables.ConcurrentTableTemplateDataCache.add_DataCacheEntryRequested";
                var __arguments = new System.Text.StringBuilder();
                __arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
                var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                    __stopwatch.Stop();
                    Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
                }
                catch (System.Exception __exception_8444de0a6fd04a8da44e73b3386db9eb)
                {
                    Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", __methodName, __exception_8444de0a6fd04a8da44e73b3386db9eb);
                    throw;
                }
            }
            remove
            {
                const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Tables.ConcurrentTableTemplateDataCache.remove_DataCacheEntryRequested";
                var __arguments = new System.Text.StringBuilder();
                __arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
                var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
                    __stopwatch.Stop();
                    Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
                }
                catch (System.Exception __exception_83a3a00e2da24329943293e9865a6814)
                {
                    Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", __methodName, __exception_83a3a00e2da24329943293e9865a6814);
                    throw;
                }
            }
        }
        void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs)
        {
            if (this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested is not null)
            {
                this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested(eventArgs);
            }
        }
        event InitializeDataCacheEventHandler? Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
        public System.Type DataId
        {
            get
            {
                const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Tables.ConcurrentTableTemplateDataCache.get_DataId";
                var __arguments = new System.Text.StringBuilder();
                Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
                var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var __returnValue_59ea977a19f34fa692d39eafa680e7ca = __item2.DataId;
                    __stopwatch.Stop();
                    Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue_59ea977a19f34fa692d39eafa680e7ca, __stopwatch.ElapsedMilliseconds);
                    return __returnValue_59ea977a19f34fa692d39eafa680e7ca;
                }
                catch (System.Exception __exception_412df7daf16a486f9f4ddd0d0e1a24e8)
                {
                    Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", __methodName, __exception_412df7daf16a486f9f4ddd0d0e1a24e8);
                    throw;
                }
            }
        }

        public Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.BasicData.Tables.TableTemplate> GetOrAddDataCacheEntry(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Tables.ConcurrentTableTemplateDataCache.GetOrAddDataCacheEntry";
            var __arguments = new System.Text.StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(instanceId)} = {instanceId} ");
            Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __returnValue_5f011ba68f8c41e583949fb8ac989999 = __item4.GetOrAddDataCacheEntry(instanceId);
                __stopwatch.Stop();
                Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue_5f011ba68f8c41e583949fb8ac989999, __stopwatch.ElapsedMilliseconds);
                return __returnValue_5f011ba68f8c41e583949fb8ac989999;
            }
            catch (System.Exception __exception_9045cf6c5afb41ae8d614e34ad695129)
            {
                Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", __methodName, __exception_9045cf6c5afb41ae8d614e34ad695129);
                throw;
            }
        }

    }
}
