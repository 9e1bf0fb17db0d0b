/*
 * Wraps objects in logging proxies that pass each call through unchanged and record it. Every
 * proxy method follows one sequence. It formats its argument as text, writes a debug entry, starts
 * a stopwatch and calls the wrapped object through a typed field. It then stops the stopwatch and
 * logs the result with the elapsed milliseconds, or, if the call throws, logs a warning and
 * rethrows. The first proxy takes an untyped object and casts it once per interface in its
 * constructor, so its methods need no casts; the second takes the sorter interface directly.
 * Logged method names drop the CallLoggerFor prefix of the proxy class names.
 */
using Eldeza.Core.Container;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Product.Gui.ViewModels;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Logging;

#nullable enable

namespace Eldeza.Product.Gui
{
    /// <summary>
    /// Logging proxy over one object that implements all the listed subscriber interfaces and the
    /// item store; every call is forwarded unchanged, with a debug entry before and after and a
    /// warning on failure.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentProductItemStoreWithViews :
        Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductGuiDescriptor>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, Eldeza.EventBroker.Strategies.IUIThreadRaiseExecutorStrategy>,
        Eldeza.EventBroker.IConcurrentEventSubscriber,
        Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductInstanceGuiDescriptor>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, Eldeza.EventBroker.Strategies.IUIThreadRaiseExecutorStrategy>,
        Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IFamilyGuiDescriptor>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, Eldeza.EventBroker.Strategies.IUIThreadRaiseExecutorStrategy>,
        Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductData>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, Eldeza.EventBroker.Strategies.IUIThreadRaiseExecutorStrategy>,
        Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.IViewData>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, Eldeza.EventBroker.Strategies.IUIThreadRaiseExecutorStrategy>,
        IConcurrentProductItemStoreWithViews
    {
        // All seven fields hold the same instance, cast once per interface, so each explicit or
        // implicit member can forward through the matching typed reference.
        private readonly Eldeza.EventBroker.IConcurrentEventSubscriber __item0;
        // __item1 serves the public OnRaise, which takes top-level event args; the view-data
        // subscriber in __item5 serves the explicit any-level overload.
        private readonly Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IFamilyGuiDescriptor>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, Eldeza.EventBroker.Strategies.IUIThreadRaiseExecutorStrategy> __item1;
        private readonly Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductData>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, Eldeza.EventBroker.Strategies.IUIThreadRaiseExecutorStrategy> __item2;
        private readonly Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductGuiDescriptor>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, Eldeza.EventBroker.Strategies.IUIThreadRaiseExecutorStrategy> __item3;
        private readonly Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductInstanceGuiDescriptor>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, Eldeza.EventBroker.Strategies.IUIThreadRaiseExecutorStrategy> __item4;
        private readonly Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.IViewData>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, Eldeza.EventBroker.Strategies.IUIThreadRaiseExecutorStrategy> __item5;
        private readonly IConcurrentProductItemStoreWithViews __item6;
        // Receives every entry this proxy writes; the templates pass method name, arguments,
        // result and elapsed time as named values.
        private readonly Prisarix.Common.Logging.ILogger _logger;

        // The value must implement every interface cast below; otherwise the constructor throws
        // InvalidCastException before any call is logged.
        internal CallLoggerForConcurrentProductItemStoreWithViews(object __value, Prisarix.Common.Logging.ILogger logger)
        {
            // Null checks come before the casts, so a null value gives a guard error rather than a
            // null reference later.
            Guard.ThrowIf.Argument.IsNull(__value);
            // Checked before anything is assigned, so construction stops here when the logger is
            // missing.
            Guard.ThrowIf.Argument.IsNull(logger);
            _logger = logger;
            // The casts run in field order. The first interface the value lacks throws, and the
            // partly filled proxy is never handed out.
            __item0 = (Eldeza.EventBroker.IConcurrentEventSubscriber)__value;
            __item1 = (Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IFamilyGuiDescriptor>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, Eldeza.EventBroker.Strategies.IUIThreadRaiseExecutorStrategy>)__value;
            __item2 = (Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductData>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, Eldeza.EventBroker.Strategies.IUIThreadRaiseExecutorStrategy>)__value;
            __item3 = (Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductGuiDescriptor>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, Eldeza.EventBroker.Strategies.IUIThreadRaiseExecutorStrategy>)__value;
            __item4 = (Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductInstanceGuiDescriptor>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, Eldeza.EventBroker.Strategies.IUIThreadRaiseExecutorStrategy>)__value;
            __item5 = (Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.IViewData>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, Eldeza.EventBroker.Strategies.IUIThreadRaiseExecutorStrategy>)__value;
            // Only GetOrCreate reads this store-typed reference.
            __item6 = (IConcurrentProductItemStoreWithViews)__value;
        }

        // Explicit implementation for the any-level view event; the public OnRaise below takes the
        // top-level event args, so the two overloads differ only by argument type.
        System.Threading.Tasks.Task Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.IViewData>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, Eldeza.EventBroker.Strategies.IUIThreadRaiseExecutorStrategy>.OnRaise(Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack)
        {
            // Both OnRaise overloads log under the same method name, so log entries do not tell
            // them apart; only the argument text shows the event args type.
            const string __methodName = "Eldeza.Product.Gui.ConcurrentProductItemStoreWithViews.OnRaise";
            // Each method makes a single append to this builder. The interpolation calls the
            // pack's ToString, so the pack's text form decides what the entry shows.
            var arguments = new System.Text.StringBuilder();
            // The text is the parameter's type, its name, an equals sign and its value, followed
            // by a space, for example "EventPack<...> pack = <pack text> ".
            arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack = {pack} ");
            // Written before the stopwatch starts, so the cost of this entry is left out of the
            // measured time.
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, arguments.ToString());
            // The timing covers only the forwarded call and whatever it does before returning its
            // task.
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The returned task is logged and returned without being awaited, so the elapsed
                // time covers only the synchronous part and a fault inside the task is not logged
                // here.
                var result = __item5.OnRaise(pack);
                // Stopped before the second entry is written, for the same reason the first entry
                // comes before StartNew.
                __stopwatch.Stop();
                // ElapsedMilliseconds truncates to whole milliseconds, so a 0.7 ms call is logged
                // as 0. The task itself is the logged return value, so the entry shows the task
                // object, not its outcome.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, result, __stopwatch.ElapsedMilliseconds);
                // The task goes back untouched, so awaiting it at the call site gives exactly what
                // the wrapped subscriber's task gives.
                return result;
            }
            catch(System.Exception __exc)
            {
                // Only exceptions thrown synchronously reach this handler; the rethrow keeps the
                // original stack trace.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exc);
                // On failure the stopwatch is never stopped and no elapsed time is logged; only
                // the warning marks the end of the call.
                throw;
            }
        }

        // Public OnRaise matches several top-level subscriber interfaces, but every one of them is
        // routed to the family subscriber reference, which is the same object as the rest.
        public System.Threading.Tasks.Task OnRaise(Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack)
        {
            const string __methodName = "Eldeza.Product.Gui.ConcurrentProductItemStoreWithViews.OnRaise";
            var arguments = new System.Text.StringBuilder();
            arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack = {pack} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, arguments.ToString());
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = __item1.OnRaise(pack);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, result, __stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch(System.Exception __exc)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exc);
                // Rethrowing lets the caller see the same exception it would get without the proxy
                // in between.
                throw;
            }
        }

        // Forwards to the store; the result is logged through its own string form.
        public ViewModels.ProductStructureItem GetOrCreate(ProductId id)
        {
            const string __methodName = "Eldeza.Product.Gui.ConcurrentProductItemStoreWithViews.GetOrCreate";
            var arguments = new System.Text.StringBuilder();
            // The id appears in the entry through its ToString.
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.ProductId id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, arguments.ToString());
            // Started after the call entry is written, as in the event methods.
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = __item6.GetOrCreate(id);
                __stopwatch.Stop();
                // The created or found item is logged as ReturnValue through its own text form,
                // then returned unchanged.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, result, __stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch(System.Exception __exc)
            {
                // The warning carries the exception as a value; the same exception then reaches
                // the caller of GetOrCreate.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exc);
                throw;
            }
        }
    }

    /// <summary>
    /// Logging proxy for the properties sorter, with the same forwarding, timing and rethrow
    /// pattern as above.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentProductPropertiesSorter : IConcurrentProductPropertiesSorter
    {
        /// <summary>
        /// This proxy wraps a single interface, so the field is the argument itself and needs no
        /// cast.
        /// </summary>
        private readonly IConcurrentProductPropertiesSorter __item0;
        private readonly Prisarix.Common.Logging.ILogger _logger;

        /// <summary>
        /// Taking the sorter type directly moves the type check to compile time; only null is
        /// checked at run time.
        /// </summary>
        internal CallLoggerForConcurrentProductPropertiesSorter(IConcurrentProductPropertiesSorter __value, Prisarix.Common.Logging.ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value);
            Guard.ThrowIf.Argument.IsNull(logger);
            _logger = logger;
            // Stored as given; apart from the logger, the proxy keeps no state of its own.
            __item0 = __value;
        }

        /// <summary>
        /// A null selection is passed through as is; it is logged as empty text.
        /// </summary>
        public System.Collections.Generic.IReadOnlyList<SingleFamilyProperty> GetSortedProductProperties(Eldeza.ModelsRepository.DataCache.PropertyPage.SelectedObjectsDescriptionData? selectedData)
        {
            const string __methodName = "Eldeza.Product.Gui.ConcurrentProductPropertiesSorter.GetSortedProductProperties";
            var arguments = new System.Text.StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataCache.PropertyPage.SelectedObjectsDescriptionData? selectedData = {selectedData} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, arguments.ToString());
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = __item0.GetSortedProductProperties(selectedData);
                __stopwatch.Stop();
                // The list goes into the template as ReturnValue; how its items appear depends on
                // how the logger renders collections.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, result, __stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch(System.Exception __exc)
            {
                // If the sorter throws, no sorted list reaches the caller; the warning is written
                // and the original exception continues upward.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exc);
                throw;
            }
        }
    }
}
