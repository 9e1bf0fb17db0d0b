namespace Eldeza.CadViewDocuments
{
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
    internal sealed class CallLoggerForConcurrentViewClipReferenceSourceViewBinder : global::Eldeza.CadViewDocuments.IConcurrentClipReferenceSourceViewsSynchronizer,
        global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ViewReferences.IViewClipReferenceStructureData>, global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>,
        global::Eldeza.EventBroker.IConcurrentEventSubscriber,
        global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.CadViewDocuments.IConcurrentReadOnlyDwgViewDocumentContainer, global::Eldeza.CadViewDocuments.Synchronization.ViewDocumentAddedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>
    {
        private readonly global::Eldeza.CadViewDocuments.IConcurrentClipReferenceSourceViewsSynchronizer __item0;
        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber __item1;
        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.CadViewDocuments.IConcurrentReadOnlyDwgViewDocumentContainer, global::Eldeza.CadViewDocuments.Synchronization.ViewDocumentAddedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item2;
        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ViewReferences.IViewClipReferenceStructureData>, global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item3;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        internal CallLoggerForConcurrentViewClipReferenceSourceViewBinder(object __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull<object>(__value, "__value");
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull<global::Prisarix.Common.Logging.ILogger>(logger, "logger");

            _logger = logger;
            __item0 = (global::Eldeza.CadViewDocuments.IConcurrentClipReferenceSourceViewsSynchronizer)__value;
            __item1 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber)__value;
            __item2 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.CadViewDocuments.IConcurrentReadOnlyDwgViewDocumentContainer, global::Eldeza.CadViewDocuments.Synchronization.ViewDocumentAddedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
            __item3 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ViewReferences.IViewClipReferenceStructureData>, global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
        }

        global::System.Threading.Tasks.Task global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.CadViewDocuments.IConcurrentReadOnlyDwgViewDocumentContainer, global::Eldeza.CadViewDocuments.Synchronization.ViewDocumentAddedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>.OnRaise(global::Eldeza.EventBroker.EventPack<global::Eldeza.CadViewDocuments.Synchronization.ViewDocumentAddedEventArgs> pack)
        {
            const string methodName = "Eldeza.CadViewDocuments.ConcurrentViewClipReferenceSourceViewBinder.OnRaise";

            var arguments = new global::System.Text.StringBuilder();
            arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.CadViewDocuments.Synchronization.ViewDocumentAddedEventArgs> pack = {pack} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var watch = global::System.Diagnostics.Stopwatch.StartNew();

            try
            {
                var returnValue = __item2.OnRaise(pack);

                watch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, watch.ElapsedMilliseconds);

                return returnValue;
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);

                throw;
            }
        }

        global::System.Threading.Tasks.Task global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ViewReferences.IViewClipReferenceStructureData>, global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>.OnRaise(global::Eldeza.EventBroker.EventPack<global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack)
        {
            const string methodName = "Eldeza.CadViewDocuments.ConcurrentViewClipReferenceSourceViewBinder.OnRaise";

            var arguments = new global::System.Text.StringBuilder();
            arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack = {pack} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var watch = global::System.Diagnostics.Stopwatch.StartNew();

            try
            {
                var returnValue = __item3.OnRaise(pack);

                watch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, watch.ElapsedMilliseconds);

                return returnValue;
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);

                throw;
            }
        }

        public void SynchronizeWithOpenDocuments(global::Eldeza.CadPlatform.CadEnvironment cadEnvironment)
        {
            const string methodName = "Eldeza.CadViewDocuments.ConcurrentViewClipReferenceSourceViewBinder.SynchronizeWithOpenDocuments";

            var arguments = new global::System.Text.StringBuilder();
            arguments.Append("Eldeza.CadPlatform.CadEnvironment cadEnvironment = RefLike type without ToString() method ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var watch = global::System.Diagnostics.Stopwatch.StartNew();

            try
            {
                __item0.SynchronizeWithOpenDocuments(cadEnvironment);

                watch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, watch.ElapsedMilliseconds);
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);

                throw;
            }
        }
    }
}
