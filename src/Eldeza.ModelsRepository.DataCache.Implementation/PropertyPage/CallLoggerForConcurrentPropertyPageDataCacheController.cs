/*
 * Wraps one controller object and logs every call made through its event-subscriber, controller
 * and dispose interfaces, passing each call on unchanged. The constructor casts the single wrapped
 * object to each interface once and keeps the results in readonly fields. Each method logs its
 * arguments at debug level, times the forwarded call with a stopwatch, then logs the result and
 * the elapsed milliseconds and returns the inner result. A thrown exception is logged as a warning
 * and rethrown, so callers see the same result or failure the wrapped object gives. The logger is
 * the only other state, and all methods share it.
 */
namespace Eldeza.ModelsRepository.DataCache.Implementation.PropertyPage
{
    /// <summary>
    /// The debugger steps over these wrapper bodies, so stepping into any call lands in the wrapped
    /// object's method instead of in the logging code.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
    internal sealed class CallLoggerForConcurrentPropertyPageDataCacheController : global::System.IDisposable, global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.IFamily, global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, global::Eldeza.EventBroker.IConcurrentEventSubscriber, global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Products.IProductInstance, global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Views.IProductView, global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, global::Eldeza.EventBroker.IConcurrentEventSubscriber<object, global::Eldeza.ModelsRepository.DataCache.PropertyPage.SelectedObjectsChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.IRepositoryPropertyDescription, global::Eldeza.ModelsRepository.DataProvider.Events.PropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.ICustomFamilyDescription, global::Eldeza.ModelsRepository.DataProvider.Events.ReferenceCollectionFieldItemChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, global::Eldeza.ModelsRepository.DataCache.Implementation.PropertyPage.IConcurrentPropertyPageDataCacheController
    {
        // Every __item field refers to the same object passed to the constructor, each typed as
        // one interface that object implements. The fields differ only in which interface member a
        // forwarded call resolves to.
        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber __item0;
        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.ICustomFamilyDescription, global::Eldeza.ModelsRepository.DataProvider.Events.ReferenceCollectionFieldItemChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item1;
        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.IFamily, global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item2;
        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.IRepositoryPropertyDescription, global::Eldeza.ModelsRepository.DataProvider.Events.PropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item3;
        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Products.IProductInstance, global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item4;
        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Views.IProductView, global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item5;
        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<object, global::Eldeza.ModelsRepository.DataCache.PropertyPage.SelectedObjectsChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item6;
        private readonly global::Eldeza.ModelsRepository.DataCache.Implementation.PropertyPage.IConcurrentPropertyPageDataCacheController __item7;
        private readonly global::System.IDisposable __item8;
        // Set once in the constructor and never replaced. It is the only state the methods share
        // apart from the forwarded references.
        private readonly global::Prisarix.Common.Logging.ILogger _logger;
        // Takes the wrapped object as object so one argument can serve every interface. The object
        // must implement all of them, because each cast below throws InvalidCastException
        // otherwise, and then construction fails without yielding an instance.
        internal CallLoggerForConcurrentPropertyPageDataCacheController(object __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            // The null checks run before any cast. Casting null would not throw, so without these
            // checks a null would be stored and only fail on the first forwarded call.
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull<object>(__value, "__value");
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull<global::Prisarix.Common.Logging.ILogger>(logger, "logger");
            _logger = logger;
            // These are casts, not as conversions: a missing interface fails here at construction
            // instead of leaving a null field that would throw on its first use.
            __item0 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber)__value;
            __item1 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.ICustomFamilyDescription, global::Eldeza.ModelsRepository.DataProvider.Events.ReferenceCollectionFieldItemChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
            __item2 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.IFamily, global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
            __item3 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.IRepositoryPropertyDescription, global::Eldeza.ModelsRepository.DataProvider.Events.PropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
            __item4 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Products.IProductInstance, global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
            __item5 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Views.IProductView, global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
            __item6 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<object, global::Eldeza.ModelsRepository.DataCache.PropertyPage.SelectedObjectsChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
            __item7 = (global::Eldeza.ModelsRepository.DataCache.Implementation.PropertyPage.IConcurrentPropertyPageDataCacheController)__value;
            __item8 = (global::System.IDisposable)__value;
        }

        // Handles ReferenceCollectionFieldItemChangedEventArgs packs, the kind the
        // ICustomFamilyDescription subscription delivers, and forwards them through __item1.
        public global::System.Threading.Tasks.Task OnRaise(global::Eldeza.EventBroker.EventPack<global::Eldeza.ModelsRepository.DataProvider.Events.ReferenceCollectionFieldItemChangedEventArgs> pack)
        {
            // The logged name is this fixed string. It names
            // ConcurrentPropertyPageDataCacheController rather than this wrapper, so the entries
            // read as calls on the controller itself.
            string __function = "Eldeza.ModelsRepository.DataCache.Implementation.PropertyPage.ConcurrentPropertyPageDataCacheController.OnRaise";
            global::System.Text.StringBuilder __arguments = new global::System.Text.StringBuilder();
            // Interpolation calls pack's ToString, so the entry shows whatever EventPack renders.
            // A null pack becomes empty text rather than an error.
            __arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataProvider.Events.ReferenceCollectionFieldItemChangedEventArgs> pack = {pack} ");
            // The placeholders are filled in order by the arguments that follow: the method name
            // first, then the argument text.
            _logger.Debug("{MethodName} is called {Arguments}", __function, __arguments.ToString());
            // Started after the entry log, so the time spent writing that entry is not counted in
            // the elapsed time.
            global::System.Diagnostics.Stopwatch __stopWatch = global::System.Diagnostics.Stopwatch.StartNew();

            try
            {
                // For this Task-returning call, the stopwatch and the catch cover only the work
                // done before the Task is handed back. An exception that faults the Task later is
                // neither caught nor logged here. The logged return value is the Task object
                // itself, not its eventual result.
                var __value = __item1.OnRaise(pack);

                __stopWatch.Stop();
                // ElapsedMilliseconds is a whole number of milliseconds, so a call that returns
                // its Task after 0.4 ms is logged as 0 ms.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __function, __value, __stopWatch.ElapsedMilliseconds);
                return __value;
            }
            catch(global::System.Exception __exception)
            {
                // Logs the exception at warning level and then rethrows with a bare throw, which
                // keeps the original stack trace. The stopwatch is neither stopped nor reported on
                // this path.
                _logger.Warning("{MethodName} throws {@Exception}", __function, __exception);
                throw;
            }
        }

        // One public method satisfies every subscriber interface whose pack carries
        // InstancePropertyChangedEventArgs: those for IFamily, IProductInstance and IProductView.
        // All three kinds of event arrive here and are forwarded through __item2.
        public global::System.Threading.Tasks.Task OnRaise(global::Eldeza.EventBroker.EventPack<global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs> pack)
        {
            string __function = "Eldeza.ModelsRepository.DataCache.Implementation.PropertyPage.ConcurrentPropertyPageDataCacheController.OnRaise";
            global::System.Text.StringBuilder __arguments = new global::System.Text.StringBuilder();
            __arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs> pack = {pack} ");
            _logger.Debug("{MethodName} is called {Arguments}", __function, __arguments.ToString());
            global::System.Diagnostics.Stopwatch __stopWatch = global::System.Diagnostics.Stopwatch.StartNew();

            try
            {
                var __value = __item2.OnRaise(pack);

                __stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __function, __value, __stopWatch.ElapsedMilliseconds);
                return __value;
            }
            catch(global::System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __function, __exception);
                throw;
            }
        }

        // Handles PropertyChangedEventArgs packs for the IRepositoryPropertyDescription
        // subscription. They are forwarded through __item3 with the same logging and timing as the
        // other OnRaise overloads.
        public global::System.Threading.Tasks.Task OnRaise(global::Eldeza.EventBroker.EventPack<global::Eldeza.ModelsRepository.DataProvider.Events.PropertyChangedEventArgs> pack)
        {
            string __function = "Eldeza.ModelsRepository.DataCache.Implementation.PropertyPage.ConcurrentPropertyPageDataCacheController.OnRaise";
            global::System.Text.StringBuilder __arguments = new global::System.Text.StringBuilder();
            __arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataProvider.Events.PropertyChangedEventArgs> pack = {pack} ");
            _logger.Debug("{MethodName} is called {Arguments}", __function, __arguments.ToString());
            global::System.Diagnostics.Stopwatch __stopWatch = global::System.Diagnostics.Stopwatch.StartNew();

            try
            {
                var __value = __item3.OnRaise(pack);

                __stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __function, __value, __stopWatch.ElapsedMilliseconds);
                return __value;
            }
            catch(global::System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __function, __exception);
                throw;
            }
        }

        // SelectedObjectsChangedEventArgs packs, whose subscription has object as its source type,
        // are forwarded through __item6.
        public global::System.Threading.Tasks.Task OnRaise(global::Eldeza.EventBroker.EventPack<global::Eldeza.ModelsRepository.DataCache.PropertyPage.SelectedObjectsChangedEventArgs> pack)
        {
            string __function = "Eldeza.ModelsRepository.DataCache.Implementation.PropertyPage.ConcurrentPropertyPageDataCacheController.OnRaise";
            global::System.Text.StringBuilder __arguments = new global::System.Text.StringBuilder();
            __arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.PropertyPage.SelectedObjectsChangedEventArgs> pack = {pack} ");
            _logger.Debug("{MethodName} is called {Arguments}", __function, __arguments.ToString());
            global::System.Diagnostics.Stopwatch __stopWatch = global::System.Diagnostics.Stopwatch.StartNew();

            try
            {
                var __value = __item6.OnRaise(pack);

                __stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __function, __value, __stopWatch.ElapsedMilliseconds);
                return __value;
            }
            catch(global::System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __function, __exception);
                throw;
            }
        }

        // A void controller call forwarded through __item7. With no result to report, the exit
        // entry logs only the elapsed milliseconds. Because the call is synchronous, that time
        // covers all of the inner work.
        public void OnFamilyCompositionAdded(global::Eldeza.EventBroker.EventPack<global::Eldeza.ModelsRepository.DataProvider.Events.ReferenceCollectionFieldItemAddedEventArgs> pack)
        {
            string __function = "Eldeza.ModelsRepository.DataCache.Implementation.PropertyPage.ConcurrentPropertyPageDataCacheController.OnFamilyCompositionAdded";
            global::System.Text.StringBuilder __arguments = new global::System.Text.StringBuilder();
            __arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataProvider.Events.ReferenceCollectionFieldItemAddedEventArgs> pack = {pack} ");
            _logger.Debug("{MethodName} is called {Arguments}", __function, __arguments.ToString());
            global::System.Diagnostics.Stopwatch __stopWatch = global::System.Diagnostics.Stopwatch.StartNew();

            try
            {
                __item7.OnFamilyCompositionAdded(pack);

                __stopWatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __function, __stopWatch.ElapsedMilliseconds);
                return;
            }
            catch(global::System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __function, __exception);
                throw;
            }
        }

        // The counterpart of OnFamilyCompositionAdded for removed items, forwarded through the
        // same __item7 reference with identical logging.
        public void OnFamilyCompositionRemoved(global::Eldeza.EventBroker.EventPack<global::Eldeza.ModelsRepository.DataProvider.Events.ReferenceCollectionFieldItemRemovedEventArgs> pack)
        {
            string __function = "Eldeza.ModelsRepository.DataCache.Implementation.PropertyPage.ConcurrentPropertyPageDataCacheController.OnFamilyCompositionRemoved";
            global::System.Text.StringBuilder __arguments = new global::System.Text.StringBuilder();
            __arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataProvider.Events.ReferenceCollectionFieldItemRemovedEventArgs> pack = {pack} ");
            _logger.Debug("{MethodName} is called {Arguments}", __function, __arguments.ToString());
            global::System.Diagnostics.Stopwatch __stopWatch = global::System.Diagnostics.Stopwatch.StartNew();

            try
            {
                __item7.OnFamilyCompositionRemoved(pack);

                __stopWatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __function, __stopWatch.ElapsedMilliseconds);
                return;
            }
            catch(global::System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __function, __exception);
                throw;
            }
        }

        // Forwards disposal through __item8. The wrapper disposes nothing of its own, including
        // the logger, so only the wrapped object is disposed.
        public void Dispose()
        {
            string __function = "Eldeza.ModelsRepository.DataCache.Implementation.PropertyPage.ConcurrentPropertyPageDataCacheController.Dispose";
            // Left empty because Dispose takes no parameters, so the entry log shows an empty
            // argument list.
            global::System.Text.StringBuilder __arguments = new global::System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", __function, __arguments.ToString());
            global::System.Diagnostics.Stopwatch __stopWatch = global::System.Diagnostics.Stopwatch.StartNew();

            try
            {
                __item8.Dispose();

                __stopWatch.Stop();
                // Logged only when the inner Dispose returns normally. A failing Dispose produces
                // the warning entry instead of this one.
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __function, __stopWatch.ElapsedMilliseconds);
                return;
            }
            catch(global::System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __function, __exception);
                throw;
            }
        }
    }
}
