/*
 * Wraps one object that looks up product-instance layer names, takes two kinds of data-cache
 * change events and reports instance changes, and logs each call forwarded to it. The constructor
 * casts that single object to each interface it exposes, so every __item field refers to the same
 * instance. It also hooks that instance's InstancesChanged so the notification can be raised again
 * from the wrapper. Each public member logs its arguments at Debug, forwards the call, times it
 * with a Stopwatch and logs the result; on an exception it logs a Warning and rethrows.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.Logging;
using Eldeza.Interceptors;

namespace Eldeza.CadViewDocuments
{
    /// <summary>
    /// DebuggerStepThrough makes the debugger skip these wrapper bodies, so stepping into a call
    /// goes on into the wrapped implementation.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [InterceptorProxyClass]
    public sealed class CallLoggerForConcurrentProductInstanceLayerProvider :
        IConcurrentProductInstanceLayerProvider,
        IConcurrentEventSubscriber<
            IDataCacheEntry<BlanketObjectsOfInstanceData>,
            AnyLevelDataCacheChangedEventArgs,
            IPublicationByTimerStrategy,
            IAnyThreadExecutorStrategy>,
        IConcurrentEventSubscriber<
            IDataCacheEntry<ProductInstanceUserDefinedLayersData>,
            AnyLevelDataCacheChangedEventArgs,
            IPublicationByTimerStrategy,
            IAnyThreadExecutorStrategy>,
        Synchronization.IConcurrentInstanceUpdateNotifier
    {
        /// <summary>
        /// Each __item field is the same wrapped object seen through a different interface; the
        /// field's type decides which interface member a forwarded call binds to.
        /// </summary>
        private readonly IConcurrentEventSubscriber __item0;
        private readonly IConcurrentEventSubscriber<
            IDataCacheEntry<BlanketObjectsOfInstanceData>,
            AnyLevelDataCacheChangedEventArgs,
            IPublicationByTimerStrategy,
            IAnyThreadExecutorStrategy> __item1;
        private readonly IConcurrentEventSubscriber<
            IDataCacheEntry<ProductInstanceUserDefinedLayersData>,
            AnyLevelDataCacheChangedEventArgs,
            IPublicationByTimerStrategy,
            IAnyThreadExecutorStrategy> __item2;
        private readonly Synchronization.IConcurrentInstanceUpdateNotifier __item3;
        /// <summary>
        /// Both layer-name lookups go through this view, so they share the wrapped object's state.
        /// </summary>
        private readonly IConcurrentProductInstanceLayerProvider __item4;
        private readonly ILogger _logger;
        /// <summary>
        /// __value is typed object because it must implement all five interfaces at once; if it
        /// lacks any of them, the matching cast below throws InvalidCastException and construction
        /// fails. Guard checks both arguments for null before any cast runs.
        /// </summary>
        internal CallLoggerForConcurrentProductInstanceLayerProvider(object __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value);
            Guard.ThrowIf.Argument.IsNull(logger);
            _logger = logger;

            __item0 = (IConcurrentEventSubscriber)__value;
            __item1 = (IConcurrentEventSubscriber<
            IDataCacheEntry<BlanketObjectsOfInstanceData>,
            AnyLevelDataCacheChangedEventArgs,
            IPublicationByTimerStrategy,
            IAnyThreadExecutorStrategy>)__value;
            __item2 = (IConcurrentEventSubscriber<
            IDataCacheEntry<ProductInstanceUserDefinedLayersData>,
            AnyLevelDataCacheChangedEventArgs,
            IPublicationByTimerStrategy,
            IAnyThreadExecutorStrategy>)__value;
            __item3 = (Synchronization.IConcurrentInstanceUpdateNotifier)__value;
            __item4 = (IConcurrentProductInstanceLayerProvider)__value;
            // Subscribing here means instance changes raised by the wrapped object reach whoever
            // subscribed to the wrapper, without those subscribers touching the inner object.
            __item3.InstancesChanged += new System.EventHandler<ConstantSet<InstanceId>>(Eldeza_CadViewDocuments_Synchronization_IConcurrentInstanceUpdateNotifier_EventHandler_InstancesChanged);
        }
        /// <summary>
        /// This is the backing delegate for the explicitly implemented InstancesChanged: add and
        /// remove combine handlers into it, and the private handler below invokes it.
        /// </summary>
        private event System.EventHandler<ConstantSet<InstanceId>>? Eldeza_CadViewDocuments_Synchronization_IConcurrentInstanceUpdateNotifier_InstancesChanged;
        /// <summary>
        /// The event is implemented explicitly, so callers reach it only through
        /// IConcurrentInstanceUpdateNotifier. Subscribing attaches to the wrapper, not to the
        /// wrapped object.
        /// </summary>
        event System.EventHandler<ConstantSet<InstanceId>>? Synchronization.IConcurrentInstanceUpdateNotifier.InstancesChanged
        {
            add
            {
                // Log entries name the member by this fixed string, which carries the wrapped
                // service's type name, so they read as calls on
                // ConcurrentProductInstanceLayerProvider rather than on the wrapper.
                var __methodName = "Eldeza.CadViewDocuments.ConcurrentProductInstanceLayerProvider.add_InstancesChanged";
                var __args = new System.Text.StringBuilder();
                // The handler is formatted with its default ToString, which for a delegate gives
                // its type name rather than its target method; a null value formats as empty text.
                __args.Append($"System.EventHandler<Prisarix.Collections.WriteProtected.Constant.Set.ConstantSet<Eldeza.ModelsRepository.DataProvider.InstanceId>>? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __args.ToString());

                // ElapsedMilliseconds counts whole milliseconds and truncates, so an add that
                // takes 0.8 ms is logged as 0.
                var __sw = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Adding null leaves the invocation list unchanged. The same handler added
                    // twice is invoked twice per notification.
                    this.Eldeza_CadViewDocuments_Synchronization_IConcurrentInstanceUpdateNotifier_InstancesChanged += value;

                    __sw.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __sw.ElapsedMilliseconds);
                }
                catch (Exception __ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                    // A bare throw rethrows the original exception with its stack trace, so the
                    // caller sees the same failure the wrapped code produced; the logging never
                    // swallows it.
                    throw;
                }
            }
            remove
            {
                var __methodName = "Eldeza.CadViewDocuments.ConcurrentProductInstanceLayerProvider.remove_InstancesChanged";
                var __args = new System.Text.StringBuilder();
                __args.Append($"System.EventHandler<Prisarix.Collections.WriteProtected.Constant.Set.ConstantSet<Eldeza.ModelsRepository.DataProvider.InstanceId>>? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __args.ToString());

                var __sw = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Removing a handler that was never added, or removing null, changes nothing.
                    // If a handler was added twice, only its last occurrence is removed.
                    this.Eldeza_CadViewDocuments_Synchronization_IConcurrentInstanceUpdateNotifier_InstancesChanged -= value;

                    __sw.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __sw.ElapsedMilliseconds);
                }
                catch (Exception __ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                    throw;
                }
            }
        }
        /// <summary>
        /// Runs on whatever thread the wrapped object raises InstancesChanged on, and does not log.
        /// </summary>
        private void Eldeza_CadViewDocuments_Synchronization_IConcurrentInstanceUpdateNotifier_EventHandler_InstancesChanged(object sender, ConstantSet<InstanceId> e)
        {
            // Passes this as sender in place of the original sender, so subscribers see the
            // wrapper, while the changed-instance set e is forwarded unchanged. The
            // null-conditional reads the delegate once, so with no subscribers nothing is called
            // and a concurrent remove cannot cause a null dereference.
            this.Eldeza_CadViewDocuments_Synchronization_IConcurrentInstanceUpdateNotifier_InstancesChanged?.Invoke(this, e);
        }
        /// <summary>
        /// This is the only OnRaise in the class, so it implements that member for every listed
        /// subscriber interface that declares it.
        /// </summary>
        public System.Threading.Tasks.Task OnRaise(EventPack<AnyLevelDataCacheChangedEventArgs> pack)
        {
            var __methodName = "Eldeza.CadViewDocuments.ConcurrentProductInstanceLayerProvider.OnRaise";
            var __args = new System.Text.StringBuilder();
            __args.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack = {pack} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __args.ToString());

            // The stopwatch stops once the Task is handed back, not when it completes, so the
            // logged time covers only the synchronous part. A fault inside the Task surfaces where
            // it is awaited and is not caught or logged by this catch.
            var __sw = System.Diagnostics.Stopwatch.StartNew();
            try
            {

                var __result__ = __item1.OnRaise(pack);

                __sw.Stop();
                // __result__ is a Task, so the logged return value is the task's ToString rather
                // than its outcome.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result__, __sw.ElapsedMilliseconds);

                return __result__;
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }
        /// <summary>
        /// Only the bool result is logged; layerName goes straight to the caller as the out
        /// argument and never reaches the log. When the method returns false, layerName may be
        /// null, as MaybeNullWhen states.
        /// </summary>
        public bool TryGetOverridenLayerName(ProductInstanceId productInstanceId, ViewId viewId, bool is2DDocument, [MaybeNullWhen(false)] out string layerName)
        {
            var __methodName = "Eldeza.CadViewDocuments.ConcurrentProductInstanceLayerProvider.TryGetOverridenLayerName";
            var __args = new System.Text.StringBuilder();
            __args.Append($"Eldeza.ModelsRepository.DataProvider.ProductInstanceId productInstanceId = {productInstanceId} ");
            __args.Append($"Eldeza.ModelsRepository.DataProvider.ViewId viewId = {viewId} ");
            __args.Append($"bool is2DDocument = {is2DDocument} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __args.ToString());

            var __sw = System.Diagnostics.Stopwatch.StartNew();
            try
            {

                var __result__ = __item4.TryGetOverridenLayerName(productInstanceId, viewId, is2DDocument, out layerName);

                __sw.Stop();
                // A lookup that succeeds in 3.4 ms is logged with return value True and elapsed
                // time 3.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result__, __sw.ElapsedMilliseconds);

                return __result__;
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }
        /// <summary>
        /// Follows the same pattern as TryGetOverridenLayerName but has no 2D flag; the out
        /// layerName is likewise passed through without being logged.
        /// </summary>
        public bool TryGetUserDefinedLayerName(ProductInstanceId productInstanceId, ViewId viewId, [MaybeNullWhen(false)] out string layerName)
        {
            var __methodName = "Eldeza.CadViewDocuments.ConcurrentProductInstanceLayerProvider.TryGetUserDefinedLayerName";
            var __args = new System.Text.StringBuilder();
            __args.Append($"Eldeza.ModelsRepository.DataProvider.ProductInstanceId productInstanceId = {productInstanceId} ");
            __args.Append($"Eldeza.ModelsRepository.DataProvider.ViewId viewId = {viewId} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __args.ToString());

            var __sw = System.Diagnostics.Stopwatch.StartNew();
            try
            {

                var __result__ = __item4.TryGetUserDefinedLayerName(productInstanceId, viewId, out layerName);

                __sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result__, __sw.ElapsedMilliseconds);

                return __result__;
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }
    }
}
