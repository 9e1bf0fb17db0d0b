/*
 * Wraps an event-subscriber object and forwards its OnRaise handlers to it. Each call is logged at
 * debug level with the event pack, the returned Task and the elapsed milliseconds, and any
 * exception is logged as a warning before being rethrown. The constructor casts the wrapped object
 * to each subscriber interface and keeps a typed reference per interface. Two OnRaise overloads
 * cover three generic subscriber interfaces, because the product-instance and custom-family
 * interfaces share InstancePropertyChangedEventArgs, so one method with that pack type serves
 * both. Timing covers only the synchronous part of a call; the Task's later completion is not
 * observed.
 */
#nullable enable
#pragma warning disable CS8603

using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    /// <summary>
    /// Представляет логгер по вызову методов типа <see
    /// cref="global::Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationCatalogFamilyDataCacheController"/>
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::Eldeza.Interceptors.InterceptorProxyClass()]
    internal sealed class CallLoggerForConcurrentSpecificationCatalogFamilyDataCacheController : global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Products.IProductInstance, global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, global::Eldeza.EventBroker.IConcurrentEventSubscriber, global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.ICustomFamily, global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.IReadOnlyCustomFamilyDescription, global::Eldeza.ModelsRepository.DataProvider.Events.ReferenceCollectionFieldItemChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>
    {
        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber __item0;

        /// <summary>
        /// Typed view used by the InstancePropertyChangedEventArgs overload. Since every field
        /// holds the same object, routing through this view reaches the same handler whichever
        /// interface the caller used.
        /// </summary>
        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.ICustomFamily, global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item1;

        /// <summary>
        /// Typed view used by the ReferenceCollectionFieldItemChangedEventArgs overload.
        /// </summary>
        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.IReadOnlyCustomFamilyDescription, global::Eldeza.ModelsRepository.DataProvider.Events.ReferenceCollectionFieldItemChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item2;

        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Products.IProductInstance, global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item3;

        /// <summary>
        /// Receives the call, return and exception records of both OnRaise overloads.
        /// </summary>
        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        /// <summary>
        /// The wrapped object must implement every listed subscriber interface, or one of the casts
        /// throws InvalidCastException.
        /// </summary>
        internal CallLoggerForConcurrentSpecificationCatalogFamilyDataCacheController(object __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            // This check runs before the casts. Casting null to an interface would succeed and
            // defer the failure to the first event.
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber)__value;
            __item1 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.ICustomFamily, global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
            __item2 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.IReadOnlyCustomFamilyDescription, global::Eldeza.ModelsRepository.DataProvider.Events.ReferenceCollectionFieldItemChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
            __item3 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Products.IProductInstance, global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
        }

        /// <summary>
        /// Вызывается при наступлении события
        /// </summary>
#pragma warning disable CS8609
        /// <param name="pack">Входной параметр обработчика события</param>
        public global::System.Threading.Tasks.Task OnRaise(global::Eldeza.EventBroker.EventPack<global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs> pack)
#pragma warning restore CS8609
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationCatalogFamilyDataCacheController.OnRaise";
            var arguments = new global::System.Text.StringBuilder();
            // The pack is rendered through its ToString, and the logged text ends with a trailing
            // space like every argument fragment.
            arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs> pack = {pack} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The returned Task is handed back without awaiting, so work the handler finishes
                // later is not counted in the elapsed time.
                var __retVal = __item1.OnRaise(pack);
                stopwatch.Stop();
                // The logged ReturnValue is the Task object itself, reflecting its state at this
                // moment rather than any eventual outcome.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __retVal, stopwatch.ElapsedMilliseconds);
                return __retVal;
            }
            catch (global::System.Exception ex)
            {
                // Only exceptions thrown before the Task is returned land here. A failure stored
                // inside the returned Task reaches the awaiting caller without a warning record.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        /// <summary>
        /// Вызывается при наступлении события
        /// </summary>
#pragma warning disable CS8609
        /// <param name="pack">Входной параметр обработчика события</param>
        public global::System.Threading.Tasks.Task OnRaise(global::Eldeza.EventBroker.EventPack<global::Eldeza.ModelsRepository.DataProvider.Events.ReferenceCollectionFieldItemChangedEventArgs> pack)
#pragma warning restore CS8609
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationCatalogFamilyDataCacheController.OnRaise";
            var arguments = new global::System.Text.StringBuilder();
            arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataProvider.Events.ReferenceCollectionFieldItemChangedEventArgs> pack = {pack} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Uses the same forwarding, timing and logging as the other overload, but goes
                // through the reference-collection subscriber view.
                var __retVal = __item2.OnRaise(pack);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __retVal, stopwatch.ElapsedMilliseconds);
                return __retVal;
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
    }
}
