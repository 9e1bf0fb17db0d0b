/*
 * Wraps an event-router subscriber so that its single Subscribe call is logged at debug level with
 * its argument and timed. If the call throws, the exception is logged as a warning and rethrown
 * unchanged to the caller.
 */
namespace Eldeza.ModelsRepository.DataCache.Implementation.PropertyPage
{
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
    internal sealed class CallLoggerForConcurrentPropertyPageDataCacheEventRouterSubscriber : global::Eldeza.ModelsRepository.Events.IConcurrentEventRouterSubscriber
    {
        private readonly global::Eldeza.ModelsRepository.Events.IConcurrentEventRouterSubscriber __item0;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;
        /// <summary>
        /// The wrapped object arrives already typed as the subscriber interface, so no cast can
        /// fail here. Only a null subscriber or a null logger is rejected.
        /// </summary>
        internal CallLoggerForConcurrentPropertyPageDataCacheEventRouterSubscriber(global::Eldeza.ModelsRepository.Events.IConcurrentEventRouterSubscriber __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull<global::Eldeza.ModelsRepository.Events.IConcurrentEventRouterSubscriber>(__value, "__value");
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull<global::Prisarix.Common.Logging.ILogger>(logger, "logger");
            _logger = logger;
            __item0 = __value;
        }

        public void Subscribe(global::Eldeza.ModelsRepository.Events.IConcurrentEventRouter eventRouter)
        {
            string __function = "Eldeza.ModelsRepository.DataCache.Implementation.PropertyPage.ConcurrentPropertyPageDataCacheEventRouterSubscriber.Subscribe";
            global::System.Text.StringBuilder __arguments = new global::System.Text.StringBuilder();
            // The router is rendered through its ToString, and a null router becomes empty text
            // rather than an error.
            __arguments.Append($"Eldeza.ModelsRepository.Events.IConcurrentEventRouter eventRouter = {eventRouter} ");
            _logger.Debug("{MethodName} is called {Arguments}", __function, __arguments.ToString());
            global::System.Diagnostics.Stopwatch __stopWatch = global::System.Diagnostics.Stopwatch.StartNew();

            try
            {
                // Subscribe is synchronous, so the elapsed time logged below covers the whole
                // inner call.
                __item0.Subscribe(eventRouter);

                __stopWatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __function, __stopWatch.ElapsedMilliseconds);
                return;
            }
            catch(global::System.Exception __exception)
            {
                // The exception is logged and then rethrown with a bare throw, so the original
                // stack trace reaches the caller.
                _logger.Warning("{MethodName} throws {@Exception}", __function, __exception);
                throw;
            }
        }
    }
}
