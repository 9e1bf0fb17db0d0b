/*
 * Forwards two operations of one underlying object, an event handler and a generic cache push, and
 * logs each call, its result with the elapsed milliseconds, and any exception. The constructor
 * takes that object as a plain object and casts it to each interface the wrapper exposes, keeping
 * one typed reference per interface. OnRaise and PushDataAndGetAs then go through the matching
 * reference, log at debug level before and after, and rethrow any failure after a warning. The
 * logged names refer to ConcurrentFamiliesByTemplateDrawableDataAggregatedCacheController.
 */
using System;
using Eldeza.Interceptors;

namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.FamiliesDrawableDataCacheControllers
{
    /// <summary>
    /// The debugger steps over these members, so stepping into a call continues into the wrapped
    /// object.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentFamiliesByTemplateDrawableDataAggregatedCacheController : IConcurrentFamiliesByTemplateDrawableDataAggregatedCacheController, Eldeza.EventBroker.IConcurrentEventSubscriber, Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.Views.IProductView, Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>
    {
        /// <summary>
        /// __value must implement all three interfaces, because each explicit cast throws
        /// InvalidCastException otherwise; a mismatched object therefore fails here, at
        /// construction, not on first use. The null guards run before the casts.
        /// </summary>
        internal CallLoggerForConcurrentFamiliesByTemplateDrawableDataAggregatedCacheController(System.Object __value, Prisarix.Common.Logging.ILogger logger)
        {
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, "__value");
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, "logger");
            _logger = logger;
            // All three fields refer to the same object and differ only in static type, so each
            // member can call its interface without casting again.
            __item0 = (Eldeza.EventBroker.IConcurrentEventSubscriber)__value;
            __item1 = (Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.Views.IProductView, Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
            __item2 = (Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.FamiliesDrawableDataCacheControllers.IConcurrentFamiliesByTemplateDrawableDataAggregatedCacheController)__value;
        }
        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber __item0;
        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.Views.IProductView, Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item1;
        private readonly global::Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.FamiliesDrawableDataCacheControllers.IConcurrentFamiliesByTemplateDrawableDataAggregatedCacheController __item2;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;
        /// <summary>
        /// Implemented explicitly, so it can be called only through the generic subscriber
        /// interface, not through the class itself.
        /// </summary>
        global::System.Threading.Tasks.Task Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.Views.IProductView, Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>.OnRaise(Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs> pack)
        {
            const global::System.String __methodName__ = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.FamiliesDrawableDataCacheControllers.ConcurrentFamiliesByTemplateDrawableDataAggregatedCacheController.OnRaise";
            var __args__ = new global::System.Text.StringBuilder();
            __args__.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs> pack = {pack} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName__, __args__.ToString());
            var __stopwatch__ = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Only the synchronous part is covered here: the stopwatch measures the time to
                // get the Task back, not the time for it to finish, and a fault raised later
                // inside the Task does not reach the catch block below.
                var __returnValue__ = __item1.OnRaise(pack);
                __stopwatch__.Stop();
                // ReturnValue here is the Task object itself, not the outcome of handling the
                // event.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName__, __returnValue__, __stopwatch__.ElapsedMilliseconds);
                return __returnValue__;
            }
            catch (global::System.Exception __ex__)
            {
                // Only exceptions thrown while starting the wrapped OnRaise land here; they are
                // logged as a warning and rethrown unchanged.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName__, __ex__);
                throw;
            }
        }
        /// <summary>
        /// TData and its class and IDrawableFamilyData constraints pass straight through, so the
        /// caller's TData chooses the entry type the wrapped controller returns. The logged name
        /// has no type argument, so calls with different TData are logged under the same name.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<TData> PushDataAndGetAs<TData>(Eldeza.ModelsRepository.BasicData.IDrawable family) where TData : class, Eldeza.ModelsRepository.DataCache.IDrawableFamilyData
        {
            const global::System.String __methodName__ = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.FamiliesDrawableDataCacheControllers.ConcurrentFamiliesByTemplateDrawableDataAggregatedCacheController.PushDataAndGetAs";
            var __args__ = new global::System.Text.StringBuilder();
            __args__.Append($"Eldeza.ModelsRepository.BasicData.IDrawable family = {family} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName__, __args__.ToString());
            var __stopwatch__ = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The call goes through __item2, the typed reference to the same object that
                // handles events.
                var __returnValue__ = __item2.PushDataAndGetAs<TData>(family);
                __stopwatch__.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName__, __returnValue__, __stopwatch__.ElapsedMilliseconds);
                return __returnValue__;
            }
            catch (global::System.Exception __ex__)
            {
                // The bare throw keeps the original stack trace, so callers see the wrapped
                // controller's own exception.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName__, __ex__);
                throw;
            }
        }
    }
}
