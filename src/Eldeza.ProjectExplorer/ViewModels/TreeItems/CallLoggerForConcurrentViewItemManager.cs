/*
 * Wraps one object that is both a view item manager and three kinds of event subscriber, and
 * forwards every call to it while writing a debug entry with the arguments before the call and the
 * elapsed time after it. The constructor casts the single wrapped instance to each interface and
 * keeps one field per interface, so each forwarded member goes through the field whose type
 * declares it. A thrown exception is logged as a warning and rethrown unchanged, so callers see
 * the same failures as without the wrapper. The manager's ViewItemsChanged event is relayed
 * through the wrapper's own event.
 */
namespace Eldeza.ProjectExplorer.ViewModels.TreeItems
{
    /// <summary>
    /// The debugger steps through this class's members instead of stopping in them, so stepping
    /// into a call on the wrapper does not halt in the logging code.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    internal sealed class CallLoggerForConcurrentViewItemManager : global::Eldeza.ProjectExplorer.ViewModels.TreeItems.IConcurrentViewItemManager, global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ProductViews.IViewData>, global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IUIThreadRaiseExecutorStrategy>, global::Eldeza.EventBroker.IConcurrentEventSubscriber, global::Eldeza.EventBroker.IConcurrentEventSubscriber<object, global::Eldeza.Projection.ViewProjectionEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IUIThreadRaiseExecutorStrategy>
    {
        /// <summary>
        /// All four fields refer to the one constructor argument, each typed as one implemented
        /// interface; a member forwards through the field whose interface declares it.
        /// </summary>
        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber __item0;
        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ProductViews.IViewData>, global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IUIThreadRaiseExecutorStrategy> __item1;
        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<object, global::Eldeza.Projection.ViewProjectionEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IUIThreadRaiseExecutorStrategy> __item2;
        private readonly global::Eldeza.ProjectExplorer.ViewModels.TreeItems.IConcurrentViewItemManager __item3;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        /// <summary>
        /// Handlers attach to this wrapper's own event; they are never added to the wrapped
        /// object's event directly.
        /// </summary>
        private event global::System.EventHandler<global::Eldeza.ProjectExplorer.ViewModels.TreeItems.ViewItemsChangedEventArgs> Eldeza_ProjectExplorer_ViewModels_TreeItems_IConcurrentViewItemManager_ViewItemsChanged;

        /// <summary>
        /// Implemented explicitly, so subscribers reach this event only through an
        /// IConcurrentViewItemManager reference, and add and remove change the private event
        /// declared above.
        /// </summary>
        event global::System.EventHandler<global::Eldeza.ProjectExplorer.ViewModels.TreeItems.ViewItemsChangedEventArgs> global::Eldeza.ProjectExplorer.ViewModels.TreeItems.IConcurrentViewItemManager.ViewItemsChanged
        {
            add
            {
                // The method name is a fixed literal naming the wrapped type's accessor rather
                // than this class, so searching the log for that name finds these entries.
                var methodName = "Eldeza.ProjectExplorer.ViewModels.TreeItems.ConcurrentViewItemManager.add_ViewItemsChanged";
                var argumentsOfInterceptorScope__ = new global::System.Text.StringBuilder();
                // The handler prints through its ToString, which for a delegate is its type name;
                // a null handler leaves the text after the equals sign empty.
                argumentsOfInterceptorScope__.Append(
                    $"System.EventHandler<Eldeza.ProjectExplorer.ViewModels.TreeItems.ViewItemsChangedEventArgs> value = {value} ");
                this._logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsOfInterceptorScope__.ToString());
                // The stopwatch starts after the call-entry log, so the reported time leaves out
                // building and writing that entry.
                var __watcher = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Only this wrapper's delegate list changes, so the add and remove logs
                    // measure nothing on the wrapped object.
                    Eldeza_ProjectExplorer_ViewModels_TreeItems_IConcurrentViewItemManager_ViewItemsChanged += value;
                    // ElapsedMilliseconds counts whole milliseconds, rounded down: a subscription
                    // taking 0.8 ms is logged as 0 ms.
                    __watcher.Stop();
                    this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, __watcher.ElapsedMilliseconds);
                }
                catch (global::System.Exception __e)
                {
                    // On failure the stopwatch is never read, so no elapsed time is logged; the
                    // exception is passed as a structured object, and the bare throw keeps its
                    // original stack trace.
                    this._logger.Warning("{MethodName} throws {@Exception}", methodName, __e);
                    throw;
                }
            }

            // Mirrors add: removing a handler that was never added, or a null one, leaves the
            // wrapper's delegate list unchanged and does not throw.
            remove
            {
                var methodName = "Eldeza.ProjectExplorer.ViewModels.TreeItems.ConcurrentViewItemManager.remove_ViewItemsChanged";
                var argumentsOfInterceptorScope__ = new global::System.Text.StringBuilder();
                argumentsOfInterceptorScope__.Append(
                    $"System.EventHandler<Eldeza.ProjectExplorer.ViewModels.TreeItems.ViewItemsChangedEventArgs> value = {value} ");
                this._logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsOfInterceptorScope__.ToString());
                var __watcher = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    Eldeza_ProjectExplorer_ViewModels_TreeItems_IConcurrentViewItemManager_ViewItemsChanged -= value;
                    __watcher.Stop();
                    this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, __watcher.ElapsedMilliseconds);
                }
                catch (global::System.Exception __e)
                {
                    this._logger.Warning("{MethodName} throws {@Exception}", methodName, __e);
                    throw;
                }
            }
        }

        /// <summary>
        /// The constructor attaches this method to the wrapped manager's event, and it is the only
        /// place that raises the wrapper's event, so every notification subscribers get comes
        /// through here.
        /// </summary>
        private void Eldeza_ProjectExplorer_ViewModels_TreeItems_IConcurrentViewItemManager_EventHandler_ViewItemsChanged(
            object sender,
            global::Eldeza.ProjectExplorer.ViewModels.TreeItems.ViewItemsChangedEventArgs e)
        {
            // Replaces the sender with this wrapper so subscribers see the same object they
            // subscribed to; with no subscribers, nothing happens.
            this.Eldeza_ProjectExplorer_ViewModels_TreeItems_IConcurrentViewItemManager_ViewItemsChanged?.Invoke(
                this, e);
        }

        internal CallLoggerForConcurrentViewItemManager (
            object __value,
            global::Prisarix.Common.Logging.ILogger logger)
        {
            // Both null checks run before any cast, so a null argument fails at construction
            // instead of being cast to null and failing later at first use.
            global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            this._logger = logger;
            // Each cast throws InvalidCastException if the object lacks that interface, so the
            // wrapped object must implement all four; the logger field is already set by then.
            this.__item0 = ((global::Eldeza.EventBroker.IConcurrentEventSubscriber)__value);
            this.__item1 = ((global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ProductViews.IViewData>, global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IUIThreadRaiseExecutorStrategy>)__value);
            this.__item2 = ((global::Eldeza.EventBroker.IConcurrentEventSubscriber<object, global::Eldeza.Projection.ViewProjectionEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IUIThreadRaiseExecutorStrategy>)__value);
            this.__item3 = ((global::Eldeza.ProjectExplorer.ViewModels.TreeItems.IConcurrentViewItemManager)__value);
            // The wrapper subscribes to the inner event for its whole lifetime; no unsubscribe
            // happens here, so the inner object keeps a reference to this wrapper.
            this.__item3.ViewItemsChanged += Eldeza_ProjectExplorer_ViewModels_TreeItems_IConcurrentViewItemManager_EventHandler_ViewItemsChanged;
        }

        /// <summary>
        /// The strategy types named in the subscriber interface play no part here; the pack is
        /// logged and handed on unchanged.
        /// </summary>
        public global::System.Threading.Tasks.Task OnRaise(
            global::Eldeza.EventBroker.EventPack<global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack)
        {
            var methodName = "Eldeza.ProjectExplorer.ViewModels.TreeItems.ConcurrentViewItemManager.OnRaise";
            var argumentsOfInterceptorScope__ = new global::System.Text.StringBuilder();
            argumentsOfInterceptorScope__.Append(
                $"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack = {pack} ");
            this._logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsOfInterceptorScope__.ToString());
            var __watcher = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Each OnRaise overload forwards through the interface matching its event-args
                // type; both overloads log the same method name.
                var __result = this.__item1.OnRaise(
                    pack: pack);
                __watcher.Stop();
                // Only the synchronous part is timed: the returned Task is logged and passed back
                // without being awaited, so async faults are not logged here.
                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, __watcher.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception __e)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", methodName, __e);
                throw;
            }
        }

        /// <summary>
        /// Same logging and forwarding steps as the data-cache overload, for view projection packs;
        /// only the pack type written into the Arguments text tells the two overloads' entries
        /// apart.
        /// </summary>
        public global::System.Threading.Tasks.Task OnRaise(
            global::Eldeza.EventBroker.EventPack<global::Eldeza.Projection.ViewProjectionEventArgs> pack)
        {
            var methodName = "Eldeza.ProjectExplorer.ViewModels.TreeItems.ConcurrentViewItemManager.OnRaise";
            var argumentsOfInterceptorScope__ = new global::System.Text.StringBuilder();
            argumentsOfInterceptorScope__.Append(
                $"Eldeza.EventBroker.EventPack<Eldeza.Projection.ViewProjectionEventArgs> pack = {pack} ");
            this._logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsOfInterceptorScope__.ToString());
            var __watcher = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result = this.__item2.OnRaise(
                    pack: pack);
                __watcher.Stop();
                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, __watcher.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception __e)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", methodName, __e);
                throw;
            }
        }

        /// <summary>
        /// Returns nothing, so the success entry logs only the elapsed time, unlike the OnRaise
        /// overloads that also log the returned Task.
        /// </summary>
        public void UpdateViewsFor (
            global::Eldeza.ProjectExplorer.ViewModels.TreeItems.ProductItem targetProductItem,
            global::Eldeza.ModelsRepository.DataCache.IProductData newProductData)
        {
            var methodName = "Eldeza.ProjectExplorer.ViewModels.TreeItems.ConcurrentViewItemManager.UpdateViewsFor";
            var argumentsOfInterceptorScope__ = new global::System.Text.StringBuilder();
            argumentsOfInterceptorScope__.Append(
                $"Eldeza.ProjectExplorer.ViewModels.TreeItems.ProductItem targetProductItem = {targetProductItem} ");
            // Both arguments are added to one text so that a single debug entry shows the whole
            // call.
            argumentsOfInterceptorScope__.Append(
                $"Eldeza.ModelsRepository.DataCache.IProductData newProductData = {newProductData} ");
            this._logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsOfInterceptorScope__.ToString());
            var __watcher = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // No argument is checked here: null values are logged and forwarded exactly as
                // received.
                this.__item3.UpdateViewsFor(
                    targetProductItem: targetProductItem,
                    newProductData: newProductData);
                __watcher.Stop();
                this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, __watcher.ElapsedMilliseconds);
            }
            catch (global::System.Exception __e)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", methodName, __e);
                throw;
            }
        }

        /// <summary>
        /// Same logging pattern as UpdateViewsFor with a single argument; a call that throws leaves
        /// only the call-entry and warning entries, with no timing.
        /// </summary>
        public void ClearViewsFor (
            global::Eldeza.ProjectExplorer.ViewModels.TreeItems.ProductItem targetProductItem)
        {
            var methodName = "Eldeza.ProjectExplorer.ViewModels.TreeItems.ConcurrentViewItemManager.ClearViewsFor";
            var argumentsOfInterceptorScope__ = new global::System.Text.StringBuilder();
            argumentsOfInterceptorScope__.Append(
                $"Eldeza.ProjectExplorer.ViewModels.TreeItems.ProductItem targetProductItem = {targetProductItem} ");
            this._logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsOfInterceptorScope__.ToString());
            var __watcher = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                this.__item3.ClearViewsFor(
                    targetProductItem: targetProductItem);
                __watcher.Stop();
                this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, __watcher.ElapsedMilliseconds);
            }
            catch (global::System.Exception __e)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", methodName, __e);
                throw;
            }
        }
    }
}
