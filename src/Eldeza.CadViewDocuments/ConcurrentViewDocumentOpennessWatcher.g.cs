namespace Eldeza.CadViewDocuments
{
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
    internal sealed class CallLoggerForConcurrentViewDocumentOpennessWatcher : global::Eldeza.EventBroker.IConcurrentEventSubscriber,
        global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProductData>, global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>,
        global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProjectData>, global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>
    {
        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber __item0;
        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProductData>, global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item1;
        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProjectData>, global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item2;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        internal CallLoggerForConcurrentViewDocumentOpennessWatcher(object __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull<object>(__value, "__value");
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull<global::Prisarix.Common.Logging.ILogger>(logger, "logger");

            _logger = logger;
            __item0 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber)__value;
            __item1 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProductData>, global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
            __item2 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProjectData>, global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
        }

        global::System.Threading.Tasks.Task global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProductData>, global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>.OnRaise(global::Eldeza.EventBroker.EventPack<global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack)
        {
            const string methodName = "Eldeza.CadViewDocuments.ConcurrentViewDocumentOpennessWatcher.OnRaise";

            var arguments = new global::System.Text.StringBuilder();
            arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack = {pack} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var watch = global::System.Diagnostics.Stopwatch.StartNew();

            try
            {
                var returnValue = __item1.OnRaise(pack);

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

        global::System.Threading.Tasks.Task global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProjectData>, global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>.OnRaise(global::Eldeza.EventBroker.EventPack<global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack)
        {
            const string methodName = "Eldeza.CadViewDocuments.ConcurrentViewDocumentOpennessWatcher.OnRaise";

            var arguments = new global::System.Text.StringBuilder();
            arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack = {pack} ");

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
    }
}
