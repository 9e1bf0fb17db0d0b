/*
 * Wraps one object that serves as a product item store, a sorting configurator and a subscriber to
 * three kinds of data cache change events, and forwards each call to it. Every forwarded call logs
 * its arguments at debug level, times the inner call with a Stopwatch, then logs the return value
 * and elapsed milliseconds, or logs a thrown exception as a warning and rethrows it. The
 * constructor casts the same object to each interface it serves and subscribes to its
 * ItemStoreChanged event. Subscribers of this wrapper are kept in the wrapper's own event and get
 * the wrapped store's notifications with the wrapper as sender.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Threading.Tasks;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Product.Gui.Sorting;
using Eldeza.Product.Gui.ViewModels;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.Logging;

namespace Eldeza.Product.Gui
{
#pragma warning disable CS0612

    /// <summary>
    /// The debugger steps over these forwarding methods, so stepping into a call lands in the
    /// wrapped object instead of in the logging code.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::Eldeza.Interceptors.InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentProductItemStore : IConcurrentEventSubscriber<IDataCacheEntry<IProductGuiDescriptor>, TopLevelDataCacheChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IUIThreadRaiseExecutorStrategy>, IConcurrentEventSubscriber<IDataCacheEntry<IProductInstanceGuiDescriptor>, TopLevelDataCacheChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IUIThreadRaiseExecutorStrategy>, IConcurrentEventSubscriber<IDataCacheEntry<IFamilyGuiDescriptor>, TopLevelDataCacheChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IUIThreadRaiseExecutorStrategy>, IConcurrentProductItemStore, IConcurrentProductStructureSortingConfigurator
    {
        private readonly ILogger _logger;
        /// <summary>
        /// Fields from here on hold the same wrapped object, each typed as one of its interfaces,
        /// so every forwarding call needs no cast.
        /// </summary>
        private readonly IConcurrentEventSubscriber __item0;
        private readonly IConcurrentEventSubscriber<IDataCacheEntry<IFamilyGuiDescriptor>, TopLevelDataCacheChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IUIThreadRaiseExecutorStrategy> __item1;
        private readonly IConcurrentEventSubscriber<IDataCacheEntry<IProductGuiDescriptor>, TopLevelDataCacheChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IUIThreadRaiseExecutorStrategy> __item2;
        private readonly IConcurrentEventSubscriber<IDataCacheEntry<IProductInstanceGuiDescriptor>, TopLevelDataCacheChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IUIThreadRaiseExecutorStrategy> __item3;
        private readonly IConcurrentProductItemStore __item4;
        private readonly IConcurrentProductStructureSortingConfigurator __item5;

        /// <summary>
        /// Both arguments are checked for null before any cast; if the object lacks any of the
        /// listed interfaces, the matching cast throws InvalidCastException and construction fails.
        /// </summary>
        internal CallLoggerForConcurrentProductItemStore(object __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value);
            Guard.ThrowIf.Argument.IsNull(logger);

            _logger = logger;
            __item0 = (IConcurrentEventSubscriber)__value;
            __item1 = (IConcurrentEventSubscriber<IDataCacheEntry<IFamilyGuiDescriptor>, TopLevelDataCacheChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IUIThreadRaiseExecutorStrategy>)__value;
            __item2 = (IConcurrentEventSubscriber<IDataCacheEntry<IProductGuiDescriptor>, TopLevelDataCacheChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IUIThreadRaiseExecutorStrategy>)__value;
            __item3 = (IConcurrentEventSubscriber<IDataCacheEntry<IProductInstanceGuiDescriptor>, TopLevelDataCacheChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IUIThreadRaiseExecutorStrategy>)__value;
            __item4 = (IConcurrentProductItemStore)__value;
            __item5 = (IConcurrentProductStructureSortingConfigurator)__value;
            // The wrapped store now holds a reference to this wrapper through the handler, so it
            // can raise the wrapper's event for as long as the store lives.
            __item4.ItemStoreChanged += Eldeza_Product_Gui_IConcurrentProductItemStore_EventHandler_ItemStoreChanged;
        }

        /// <summary>
        /// Holds the handlers of outside subscribers; they are never attached to the wrapped store
        /// itself.
        /// </summary>
        private event EventHandler<ProductItemStoreChangedEventArgs>? Eldeza_Product_Gui_IConcurrentProductItemStore_ItemStoreChanged;

        /// <summary>
        /// Add and remove only change the private event above, with the same logging and timing as
        /// the other calls.
        /// </summary>
        event EventHandler<ProductItemStoreChangedEventArgs>? IConcurrentProductItemStore.ItemStoreChanged
        {
            add
            {
                const string methodName = "Eldeza.Product.Gui.ConcurrentProductItemStore.add_ItemStoreChanged";
                var sb = new StringBuilder();
                // String interpolation of a delegate writes its type name, and a null handler
                // writes nothing after "value = ".
                sb.Append($"System.EventHandler<Eldeza.Product.Gui.ProductItemStoreChangedEventArgs> value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
                // Started after the argument message is logged, so the elapsed time covers only
                // the inner step.
                var sw = Stopwatch.StartNew();
                try
                {
                    Eldeza_Product_Gui_IConcurrentProductItemStore_ItemStoreChanged += value;
                    sw.Stop();
                    // ElapsedMilliseconds is truncated to whole milliseconds, so a step taking 0.7
                    // ms is logged as 0.
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
                }
                catch (Exception e)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                    // A bare throw rethrows the same exception with its original stack trace.
                    throw;
                }
            }
            remove
            {
                const string methodName = "Eldeza.Product.Gui.ConcurrentProductItemStore.remove_ItemStoreChanged";
                var sb = new StringBuilder();
                sb.Append($"System.EventHandler<Eldeza.Product.Gui.ProductItemStoreChangedEventArgs> value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
                var sw = Stopwatch.StartNew();
                try
                {
                    Eldeza_Product_Gui_IConcurrentProductItemStore_ItemStoreChanged -= value;
                    sw.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
                }
                catch (Exception e)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Replaces the wrapped store as sender with this wrapper; when nothing has subscribed, the
        /// null-conditional Invoke does nothing.
        /// </summary>
        private void Eldeza_Product_Gui_IConcurrentProductItemStore_EventHandler_ItemStoreChanged(object? sender, ProductItemStoreChangedEventArgs e) => Eldeza_Product_Gui_IConcurrentProductItemStore_ItemStoreChanged?.Invoke(this, e);

        /// <summary>
        /// The inner call goes through the family descriptor view of the wrapped object. The task
        /// is returned without being awaited, so the logged time covers only the synchronous part
        /// up to the task's return, the logged return value is the Task object, and a failure
        /// inside the task after that is not logged here.
        /// </summary>
        public Task OnRaise(EventPack<TopLevelDataCacheChangedEventArgs> pack)
        {
            const string methodName = "Eldeza.Product.Gui.ConcurrentProductItemStore.OnRaise";
            var sb = new StringBuilder();
            sb.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack = {pack} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
            var sw = Stopwatch.StartNew();
            try
            {
                var rv = __item1.OnRaise(pack);
                sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, rv, sw.ElapsedMilliseconds);
                return rv;
            }
            catch (Exception e)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                throw;
            }
        }

        /// <summary>
        /// Forwarded to the item store view; nothing is returned, so only the elapsed time is
        /// logged.
        /// </summary>
        public void SetInstanceVisibilityFilter(IProductStructureInstanceVisibilityFilter filter)
        {
            const string methodName = "Eldeza.Product.Gui.ConcurrentProductItemStore.SetInstanceVisibilityFilter";
            var sb = new StringBuilder();
            sb.Append($"Eldeza.Product.Gui.IProductStructureInstanceVisibilityFilter filter = {filter} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
            var sw = Stopwatch.StartNew();
            try
            {
                __item4.SetInstanceVisibilityFilter(filter);
                sw.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
            }
            catch (Exception e)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                throw;
            }
        }

        /// <summary>
        /// The returned item is logged through its own formatting before being handed back
        /// unchanged.
        /// </summary>
        public ProductStructureItem GetOrCreate(ProductId id)
        {
            const string methodName = "Eldeza.Product.Gui.ConcurrentProductItemStore.GetOrCreate";
            var sb = new StringBuilder();
            sb.Append($"Eldeza.ModelsRepository.DataProvider.ProductId id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
            var sw = Stopwatch.StartNew();
            try
            {
                var rv = __item4.GetOrCreate(id);
                sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, rv, sw.ElapsedMilliseconds);
                return rv;
            }
            catch (Exception e)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                throw;
            }
        }

        /// <summary>
        /// The list from the wrapped store is logged and then returned as is, so the caller gets
        /// the store's own list object.
        /// </summary>
        public List<ProductStructureItem> GetExistingContentItems(ConstantSet<InstanceId> instanceIds)
        {
            const string methodName = "Eldeza.Product.Gui.ConcurrentProductItemStore.GetExistingContentItems";
            var sb = new StringBuilder();
            sb.Append($"Prisarix.Collections.WriteProtected.Constant.Set.ConstantSet<Eldeza.ModelsRepository.DataProvider.InstanceId> instanceIds = {instanceIds} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
            var sw = Stopwatch.StartNew();
            try
            {
                var rv = __item4.GetExistingContentItems(instanceIds);
                sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, rv, sw.ElapsedMilliseconds);
                return rv;
            }
            catch (Exception e)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                throw;
            }
        }

        /// <summary>
        /// Forwarded to the sorting configurator view of the wrapped object, not to the item store
        /// view.
        /// </summary>
        public void UpdateSortingStrategies(IConcurrentProductStructureSortingConfigurator.UpdateStrategiesDelegate updateStrategiesDelegate)
        {
            const string methodName = "Eldeza.Product.Gui.ConcurrentProductItemStore.UpdateSortingStrategies";
            var sb = new StringBuilder();
            sb.Append($"Eldeza.Product.Gui.Sorting.IConcurrentProductStructureSortingConfigurator.UpdateStrategiesDelegate updateStrategiesDelegate = {updateStrategiesDelegate} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
            var sw = Stopwatch.StartNew();
            try
            {
                __item5.UpdateSortingStrategies(updateStrategiesDelegate);
                sw.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
            }
            catch (Exception e)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                throw;
            }
        }
    }
#pragma warning restore CS0612
}
