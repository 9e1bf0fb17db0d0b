/*
 * Wraps one object that acts both as a parametric graphic cache controller and as a subscriber for
 * five kinds of repository events. Every call is forwarded to that object, with Debug entries for
 * the call and its arguments and for its return value and elapsed time, and a Warning for any
 * exception it throws. The constructor views the single wrapped object through each implemented
 * interface and keeps one field per view. Each method then calls the field whose type matches the
 * interface it implements. Apart from those fields and the logger no state is kept between calls,
 * so the wrapper adds no ordering rules of its own to those of the wrapped object.
 */
namespace Eldeza.ModelsRepository.DataCache.Implementation.ParametricModeling
{
    using global::System;

    using Eldeza.ModelsRepository.Connection;
    using Eldeza.ModelsRepository.DataProvider;
    using Eldeza.ModelsRepository.DataProvider.Events;
    using Eldeza.ModelsRepository.DataProviderAccess;
    using Eldeza.ModelsRepository.Events;
    using Eldeza.ModelsRepository.Families;
    using Eldeza.ModelsRepository.PredefinedFamilies;
    using Eldeza.ModelsRepository.Products;
    using Eldeza.ParametricModeling;
    using IConcurrentEventSubscriber_IRepositoryDataProvider_ModelAddedEventArgs_IPublicationOnPause200MsInEventStormingStrategy_IAnyThreadExecutorStrategy = global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataProviderAccess.IRepositoryDataProvider, global::Eldeza.ModelsRepository.DataProvider.Events.ModelAddedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>;
    using IConcurrentEventSubscriber_ICustomFamilyDescription_ReferenceCollectionFieldItemChangedEventArgs_IPublicationOnPause200MsInEventStormingStrategy_IAnyThreadExecutorStrategy = global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.ICustomFamilyDescription, global::Eldeza.ModelsRepository.DataProvider.Events.ReferenceCollectionFieldItemChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>;
    using IConcurrentEventSubscriber_IFamily_InstancePropertyChangedEventArgs_IPublicationOnPause200MsInEventStormingStrategy_IAnyThreadExecutorStrategy = global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.IFamily, global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>;
    using IConcurrentEventSubscriber_IRepositoryPropertyDescription_PropertyChangedEventArgs_IPublicationOnPause200MsInEventStormingStrategy_IAnyThreadExecutorStrategy = global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.IRepositoryPropertyDescription, global::Eldeza.ModelsRepository.DataProvider.Events.PropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>;
    using IConcurrentEventSubscriber_IProductInstance_InstancePropertyChangedEventArgs_IPublicationOnPause200MsInEventStormingStrategy_IAnyThreadExecutorStrategy = global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Products.IProductInstance, global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>;
    using Eldeza.EventBroker;
    using Prisarix.Common.Logging;

    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these forwarding bodies, so stepping into a
    /// call lands in the wrapped object's code rather than in the logging around it.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough]
    [Eldeza.Interceptors.InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentParametricGraphicCacheController
        : global::Eldeza.ModelsRepository.Events.IConcurrentEventRouterSubscriber,
            IConcurrentParametricGraphicCacheController,
            global::Eldeza.EventBroker.IConcurrentEventSubscriber,
            IConcurrentEventSubscriber_IRepositoryDataProvider_ModelAddedEventArgs_IPublicationOnPause200MsInEventStormingStrategy_IAnyThreadExecutorStrategy,
            IConcurrentEventSubscriber_ICustomFamilyDescription_ReferenceCollectionFieldItemChangedEventArgs_IPublicationOnPause200MsInEventStormingStrategy_IAnyThreadExecutorStrategy,
            IConcurrentEventSubscriber_IFamily_InstancePropertyChangedEventArgs_IPublicationOnPause200MsInEventStormingStrategy_IAnyThreadExecutorStrategy,
            IConcurrentEventSubscriber_IRepositoryPropertyDescription_PropertyChangedEventArgs_IPublicationOnPause200MsInEventStormingStrategy_IAnyThreadExecutorStrategy,
            IConcurrentEventSubscriber_IProductInstance_InstancePropertyChangedEventArgs_IPublicationOnPause200MsInEventStormingStrategy_IAnyThreadExecutorStrategy
    {
        /// <summary>
        /// __item0 to __item7 all refer to the same object passed to the constructor, each typed as
        /// one interface so the forwarding methods can call it without a cast.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.Events.IConcurrentEventRouterSubscriber __item0;
        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber __item1;
        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataProviderAccess.IRepositoryDataProvider, global::Eldeza.ModelsRepository.DataProvider.Events.ModelAddedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item2;
        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.ICustomFamilyDescription, global::Eldeza.ModelsRepository.DataProvider.Events.ReferenceCollectionFieldItemChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item3;
        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.IFamily, global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item4;
        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.IRepositoryPropertyDescription, global::Eldeza.ModelsRepository.DataProvider.Events.PropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item5;
        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Products.IProductInstance, global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item6;
        private readonly global::Eldeza.ModelsRepository.DataCache.Implementation.ParametricModeling.IConcurrentParametricGraphicCacheController __item7;
        /// <summary>
        /// Receives every entry written by the forwarding methods; it is set once in the
        /// constructor and never replaced.
        /// </summary>
        private readonly global::Prisarix.Common.Logging.ILogger _logger;
        
        /// <summary>
        /// __value is typed as object so one wrapper can take an object implementing all of these
        /// interfaces; each cast below throws InvalidCastException if the object lacks one of them,
        /// so a mismatched object fails at construction instead of at its first forwarded call.
        /// </summary>
        internal CallLoggerForConcurrentParametricGraphicCacheController (
                    global::System.Object __value,
                    global::Prisarix.Common.Logging.ILogger logger)
        {
            // Casting null to an interface succeeds, so without this check every field would hold
            // null and the failure would surface only when a forwarded call dereferenced it.
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            this.__item0 = (global::Eldeza.ModelsRepository.Events.IConcurrentEventRouterSubscriber)__value;
            this.__item1 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber)__value;
            this.__item2 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataProviderAccess.IRepositoryDataProvider, global::Eldeza.ModelsRepository.DataProvider.Events.ModelAddedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
            this.__item3 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.ICustomFamilyDescription, global::Eldeza.ModelsRepository.DataProvider.Events.ReferenceCollectionFieldItemChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
            this.__item4 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.IFamily, global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
            this.__item5 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.IRepositoryPropertyDescription, global::Eldeza.ModelsRepository.DataProvider.Events.PropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
            this.__item6 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Products.IProductInstance, global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
            // The cache controller view, used only by GetOrAddDataCacheEntry at the end of the
            // class.
            this.__item7 = (global::Eldeza.ModelsRepository.DataCache.Implementation.ParametricModeling.IConcurrentParametricGraphicCacheController)__value;
        }
        
        /// <summary>
        /// Implemented explicitly, like the other four OnRaise methods: they share a name, and the
        /// IFamily and IProductInstance handlers take the very same
        /// EventPack&lt;InstancePropertyChangedEventArgs&gt; parameter, so only explicit
        /// implementation lets one class carry both; each is reachable only through its own
        /// interface.
        /// </summary>
        global::System.Threading.Tasks.Task IConcurrentEventSubscriber_IRepositoryDataProvider_ModelAddedEventArgs_IPublicationOnPause200MsInEventStormingStrategy_IAnyThreadExecutorStrategy.OnRaise(EventPack<global::Eldeza.ModelsRepository.DataProvider.Events.ModelAddedEventArgs> pack)
        {
            // All five OnRaise methods log this same method name, so their entries are told apart
            // only by the argument text, which names the pack's event-args type.
            var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ParametricModeling.ConcurrentParametricGraphicCacheController.OnRaise";
            var __logArguments = new System.Text.StringBuilder();
            // The pack is formatted through its ToString here, before the Debug call, so this
            // formatting runs on every call whatever level the logger is set to; the segment ends
            // in a space so further arguments would read as separate segments.
            __logArguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataProvider.Events.ModelAddedEventArgs> pack = {pack} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __logArguments.ToString());
            // The stopwatch starts after the entry is logged, so the reported time covers the
            // forwarded call and not the logging.
            var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // OnRaise returns a Task, so the timing and the catch below see only the part that
                // runs before the Task is handed back; an exception carried by the returned Task
                // reaches whoever awaits it without passing through this catch.
                var __result = this.__item2.OnRaise(pack);
                __stopwatch.Stop();
                // ReturnValue here is the Task object itself, not any result of the handler.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception __exception)
            {
                // The exception is logged and then rethrown with a bare throw, which keeps its
                // original stack trace, so callers see the same exception they would see without
                // the wrapper.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
        
        global::System.Threading.Tasks.Task IConcurrentEventSubscriber_ICustomFamilyDescription_ReferenceCollectionFieldItemChangedEventArgs_IPublicationOnPause200MsInEventStormingStrategy_IAnyThreadExecutorStrategy.OnRaise(EventPack<global::Eldeza.ModelsRepository.DataProvider.Events.ReferenceCollectionFieldItemChangedEventArgs> pack)
        {
            var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ParametricModeling.ConcurrentParametricGraphicCacheController.OnRaise";
            var __logArguments = new System.Text.StringBuilder();
            __logArguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataProvider.Events.ReferenceCollectionFieldItemChangedEventArgs> pack = {pack} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __logArguments.ToString());
            var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Same flow as the ModelAddedEventArgs handler, forwarding
                // ReferenceCollectionFieldItemChangedEventArgs packs to the wrapped object's
                // matching handler.
                var __result = this.__item3.OnRaise(pack);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
        
        /// <summary>
        /// The IFamily handler writes exactly the same method name and argument text as the
        /// IProductInstance handler below, so a log entry alone cannot show which of the two ran.
        /// </summary>
        global::System.Threading.Tasks.Task IConcurrentEventSubscriber_IFamily_InstancePropertyChangedEventArgs_IPublicationOnPause200MsInEventStormingStrategy_IAnyThreadExecutorStrategy.OnRaise(EventPack<global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs> pack)
        {
            var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ParametricModeling.ConcurrentParametricGraphicCacheController.OnRaise";
            var __logArguments = new System.Text.StringBuilder();
            __logArguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs> pack = {pack} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __logArguments.ToString());
            var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result = this.__item4.OnRaise(pack);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
        
        /// <summary>
        /// Forwards PropertyChangedEventArgs packs raised for IRepositoryPropertyDescription
        /// sources to __item5.
        /// </summary>
        global::System.Threading.Tasks.Task IConcurrentEventSubscriber_IRepositoryPropertyDescription_PropertyChangedEventArgs_IPublicationOnPause200MsInEventStormingStrategy_IAnyThreadExecutorStrategy.OnRaise(EventPack<global::Eldeza.ModelsRepository.DataProvider.Events.PropertyChangedEventArgs> pack)
        {
            var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ParametricModeling.ConcurrentParametricGraphicCacheController.OnRaise";
            var __logArguments = new System.Text.StringBuilder();
            __logArguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataProvider.Events.PropertyChangedEventArgs> pack = {pack} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __logArguments.ToString());
            var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result = this.__item5.OnRaise(pack);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
        
        /// <summary>
        /// Which of this method and the IFamily one runs depends only on the interface the caller
        /// uses, since both accept the same pack type.
        /// </summary>
        global::System.Threading.Tasks.Task IConcurrentEventSubscriber_IProductInstance_InstancePropertyChangedEventArgs_IPublicationOnPause200MsInEventStormingStrategy_IAnyThreadExecutorStrategy.OnRaise(EventPack<global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs> pack)
        {
            var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ParametricModeling.ConcurrentParametricGraphicCacheController.OnRaise";
            var __logArguments = new System.Text.StringBuilder();
            __logArguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs> pack = {pack} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __logArguments.ToString());
            var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result = this.__item6.OnRaise(pack);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
        
        /// <summary>
        /// Public and implicit, so Subscribe can be called on the class itself as well as through
        /// IConcurrentEventRouterSubscriber; the router is passed to the wrapped object unchanged.
        /// </summary>
        public void Subscribe(IConcurrentEventRouter eventRouter)
        {
            var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ParametricModeling.ConcurrentParametricGraphicCacheController.Subscribe";
            var __logArguments = new System.Text.StringBuilder();
            // Interpolating a null router formats as an empty string, so the segment then reads
            // "eventRouter = " followed by the trailing space.
            __logArguments.Append($"Eldeza.ModelsRepository.Events.IConcurrentEventRouter eventRouter = {eventRouter} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __logArguments.ToString());
            var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                this.__item0.Subscribe(eventRouter);
                __stopwatch.Stop();
                // A void method, so the exit entry carries only the elapsed time and no return
                // value.
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
                return;
            }
            catch (global::System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
        
        /// <summary>
        /// Forwards family and forceUpdate unchanged and returns the wrapped controller's entry as
        /// it is, so all caching behaviour, including what forceUpdate does, lies in the wrapped
        /// object.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IDrawableFamilyData> GetOrAddDataCacheEntry(IReadOnlyPredefinedFamily family, System.Boolean forceUpdate)
        {
            var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ParametricModeling.ConcurrentParametricGraphicCacheController.GetOrAddDataCacheEntry";
            var __logArguments = new System.Text.StringBuilder();
            __logArguments.Append($"Eldeza.ModelsRepository.PredefinedFamilies.IReadOnlyPredefinedFamily family = {family} ");
            // Each argument gets its own "type = value " segment; with forceUpdate true this one
            // reads "bool forceUpdate = True ", since bool formats as True or False.
            __logArguments.Append($"bool forceUpdate = {forceUpdate} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __logArguments.ToString());
            var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result = this.__item7.GetOrAddDataCacheEntry(family, forceUpdate);
                __stopwatch.Stop();
                // ElapsedMilliseconds is a whole count that drops fractions, so a lookup taking
                // under one millisecond is logged as 0 ms.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
    }
}
