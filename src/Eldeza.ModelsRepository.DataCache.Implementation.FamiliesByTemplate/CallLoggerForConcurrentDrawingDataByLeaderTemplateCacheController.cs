/*
 * Wraps one object that implements a drawing-data cache controller, a view-cache synchronizer and
 * three concurrent event subscribers, and logs every call it forwards to that object. The
 * constructor casts the single wrapped instance to each interface once and keeps one field per
 * interface. Each method then forwards to the field whose interface declares it. Every call takes
 * the same path: it builds an argument string and logs it at Debug, then times the inner call with
 * a stopwatch. On success it logs the result and the elapsed milliseconds at Debug; on an
 * exception it logs the exception at Warning and rethrows it unchanged. The wrapper keeps no state
 * besides these references, so call order and threading are governed by the wrapped object.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Threading.Tasks;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider.Events;
using Eldeza.ModelsRepository.Families;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate
{
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these forwarding bodies, so stepping into a
    /// call lands in the wrapped object's method rather than here. The constructor is internal, so
    /// instances are created only inside this assembly.
    /// </summary>
    [InterceptorProxyClass]
    [DebuggerStepThrough]
    internal sealed class CallLoggerForConcurrentDrawingDataByLeaderTemplateCacheController : Eldeza.ModelsRepository.DataCache.IConcurrentDrawingDataByLeaderTemplateCacheController, Eldeza.ModelsRepository.DataCache.Synchronization.IConcurrentOnOpenDrawingViewCacheSynchronizer, IConcurrentEventSubscriber<IFamily, InstancePropertyChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy>, IConcurrentEventSubscriber, IConcurrentEventSubscriber<IDataCacheEntry<IInstanceWithEveryFamily>, AnyLevelDataCacheChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy>, IConcurrentEventSubscriber<IDataCacheEntry<IProductWithEveryFamily>, TopLevelDataCacheChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy>
    {
        /// <summary>
        /// __item0 through __item5 all refer to the same object passed to the constructor, each
        /// seen through a different interface.
        /// </summary>
        private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDrawingDataByLeaderTemplateCacheController __item0;
        private readonly Eldeza.EventBroker.IConcurrentEventSubscriber __item1;
        private readonly Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.IInstanceWithEveryFamily>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item2;
        private readonly Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.IProductWithEveryFamily>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item3;
        private readonly Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.Families.IFamily, Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item4;
        private readonly Eldeza.ModelsRepository.DataCache.Synchronization.IConcurrentOnOpenDrawingViewCacheSynchronizer __item5;
        /// <summary>
        /// Receives every Debug and Warning entry written by this wrapper; it is not handed on to
        /// the wrapped object.
        /// </summary>
        private readonly ILogger _logger;
        /// <summary>
        /// __value is typed as object because one instance must satisfy several unrelated
        /// interfaces at once. Both arguments go through the null guard before any field is
        /// assigned.
        /// </summary>
        internal CallLoggerForConcurrentDrawingDataByLeaderTemplateCacheController(object __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, "__value");
            Guard.ThrowIf.Argument.IsNull(logger, "logger");
            this._logger = logger;
            // Each explicit cast throws InvalidCastException if __value lacks that interface. An
            // object missing any of the six interfaces therefore fails here, at construction,
            // instead of at the first forwarded call.
            this.__item0 = (Eldeza.ModelsRepository.DataCache.IConcurrentDrawingDataByLeaderTemplateCacheController)__value;
            this.__item1 = (Eldeza.EventBroker.IConcurrentEventSubscriber)__value;
            this.__item2 = (Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.IInstanceWithEveryFamily>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
            this.__item3 = (Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.IProductWithEveryFamily>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
            this.__item4 = (Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.Families.IFamily, Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
            this.__item5 = (Eldeza.ModelsRepository.DataCache.Synchronization.IConcurrentOnOpenDrawingViewCacheSynchronizer)__value;
        }
        /// <summary>
        /// Explicit interface implementation: it is reachable only through a reference typed as
        /// this particular subscriber interface. This is how the three OnRaise members with
        /// different event-argument types coexist in one class.
        /// </summary>
        System.Threading.Tasks.Task Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.IInstanceWithEveryFamily>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>.OnRaise(Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack)
        {
            // The logged name is that of the wrapped controller class, not this wrapper. All three
            // OnRaise methods log the identical name, so only the argument text tells their
            // entries apart.
            global::System.String methodName = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentDrawingDataByLeaderTemplateCacheController.OnRaise";
            global::System.Text.StringBuilder arguments = new StringBuilder();
            // The interpolation calls pack.ToString() eagerly, before the Debug call, so that cost
            // is paid on every call; a null pack renders as empty text.
            arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack = {pack} ");
            this._logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            // Started after the "is called" entry, so the measured time excludes argument
            // formatting and that log write.
            global::System.Diagnostics.Stopwatch __stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Only the synchronous part of OnRaise runs inside this try, because the Task is
                // returned as is, not awaited. The elapsed time therefore measures how long it
                // took to obtain the Task. An exception stored in a faulted Task reaches the
                // caller without passing through the catch below.
                global::System.Threading.Tasks.Task __returnValue = this.__item2.OnRaise(pack);
                __stopWatch.Stop();
                // {ReturnValue} is the Task object itself, so its text reflects the Task at this
                // moment, which may not have completed yet.
                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __returnValue, __stopWatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (global::System.Exception __exception)
            {
                // Exceptions thrown synchronously are logged at Warning under the same method
                // name. The bare throw then rethrows the original exception with its stack trace
                // intact, so callers see exactly what the wrapped object threw.
                this._logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
                throw;
            }
        }
        
        /// <summary>
        /// Same forwarding path as the AnyLevelDataCacheChangedEventArgs overload, but for
        /// top-level cache changes of product entries, routed to __item3.
        /// </summary>
        System.Threading.Tasks.Task Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.IProductWithEveryFamily>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>.OnRaise(Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack)
        {
            global::System.String methodName = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentDrawingDataByLeaderTemplateCacheController.OnRaise";
            global::System.Text.StringBuilder arguments = new StringBuilder();
            arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack = {pack} ");
            this._logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            global::System.Diagnostics.Stopwatch __stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                global::System.Threading.Tasks.Task __returnValue = this.__item3.OnRaise(pack);
                __stopWatch.Stop();
                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __returnValue, __stopWatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (global::System.Exception __exception)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
                throw;
            }
        }
        
        /// <summary>
        /// Same path again for instance property changes on families, routed to __item4. Its log
        /// entries share the OnRaise name with the other two overloads.
        /// </summary>
        System.Threading.Tasks.Task Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.Families.IFamily, Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>.OnRaise(Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs> pack)
        {
            global::System.String methodName = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentDrawingDataByLeaderTemplateCacheController.OnRaise";
            global::System.Text.StringBuilder arguments = new StringBuilder();
            arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs> pack = {pack} ");
            this._logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            global::System.Diagnostics.Stopwatch __stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                global::System.Threading.Tasks.Task __returnValue = this.__item4.OnRaise(pack);
                __stopWatch.Stop();
                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __returnValue, __stopWatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (global::System.Exception __exception)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
                throw;
            }
        }
        
        /// <summary>
        /// Unlike OnRaise, the public void members go to __item0 through the controller interface.
        /// With no return value, the success entry logs only the elapsed time.
        /// </summary>
        public void OnViewWithLeadersByTemplateChanged(Eldeza.ModelsRepository.DataProvider.ViewId viewId, Eldeza.ModelsRepository.BasicData.Leaders.StateOfViewWithLeadersByTemplate stateOfViewWithLeadersByTemplate)
        {
            global::System.String methodName = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentDrawingDataByLeaderTemplateCacheController.OnViewWithLeadersByTemplateChanged";
            global::System.Text.StringBuilder arguments = new StringBuilder();
            // Both arguments are formatted through their ToString results, so the log shows
            // whatever text those types produce.
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.ViewId viewId = {viewId} ");
            arguments.Append($"Eldeza.ModelsRepository.BasicData.Leaders.StateOfViewWithLeadersByTemplate stateOfViewWithLeadersByTemplate = {stateOfViewWithLeadersByTemplate} ");
            this._logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            global::System.Diagnostics.Stopwatch __stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                this.__item0.OnViewWithLeadersByTemplateChanged(viewId, stateOfViewWithLeadersByTemplate);
                __stopWatch.Stop();
                this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, __stopWatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception __exception)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
                throw;
            }
        }
        
        /// <summary>
        /// ForgetViewWithLeadersByTemplate, OnLeaderTemplateProductChanged and
        /// ForgetLeaderTemplateProduct follow the same path with a single id argument. The wrapper
        /// adds no checks, so how an unknown id is treated is decided only by the wrapped
        /// controller.
        /// </summary>
        public void ForgetViewWithLeadersByTemplate(Eldeza.ModelsRepository.DataProvider.ViewId viewId)
        {
            global::System.String methodName = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentDrawingDataByLeaderTemplateCacheController.ForgetViewWithLeadersByTemplate";
            global::System.Text.StringBuilder arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.ViewId viewId = {viewId} ");
            this._logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            global::System.Diagnostics.Stopwatch __stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                this.__item0.ForgetViewWithLeadersByTemplate(viewId);
                __stopWatch.Stop();
                this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, __stopWatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception __exception)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
                throw;
            }
        }
        
        /// <summary>
        /// Takes a ModelId rather than a ViewId; otherwise it is identical to the view methods
        /// above.
        /// </summary>
        public void OnLeaderTemplateProductChanged(Eldeza.ModelsRepository.DataProvider.ModelId leaderTemplateProductId)
        {
            global::System.String methodName = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentDrawingDataByLeaderTemplateCacheController.OnLeaderTemplateProductChanged";
            global::System.Text.StringBuilder arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.ModelId leaderTemplateProductId = {leaderTemplateProductId} ");
            this._logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            global::System.Diagnostics.Stopwatch __stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                this.__item0.OnLeaderTemplateProductChanged(leaderTemplateProductId);
                __stopWatch.Stop();
                this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, __stopWatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception __exception)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
                throw;
            }
        }
        
        public void ForgetLeaderTemplateProduct(Eldeza.ModelsRepository.DataProvider.ModelId leaderTemplateProductId)
        {
            global::System.String methodName = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentDrawingDataByLeaderTemplateCacheController.ForgetLeaderTemplateProduct";
            global::System.Text.StringBuilder arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.ModelId leaderTemplateProductId = {leaderTemplateProductId} ");
            this._logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            global::System.Diagnostics.Stopwatch __stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                this.__item0.ForgetLeaderTemplateProduct(leaderTemplateProductId);
                __stopWatch.Stop();
                this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, __stopWatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception __exception)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
                throw;
            }
        }
        
        /// <summary>
        /// EnsureCacheCreated belongs to the synchronizer interface, so it goes to __item5, yet its
        /// logged name still reads ConcurrentDrawingDataByLeaderTemplateCacheController.
        /// </summary>
        public void EnsureCacheCreated(Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.ModelsRepository.DataProvider.ViewId> viewIds)
        {
            global::System.String methodName = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentDrawingDataByLeaderTemplateCacheController.EnsureCacheCreated";
            global::System.Text.StringBuilder arguments = new StringBuilder();
            // {viewIds} logs the ConstantList's own ToString result, which need not list each
            // ViewId.
            arguments.Append($"Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.ModelsRepository.DataProvider.ViewId> viewIds = {viewIds} ");
            this._logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            global::System.Diagnostics.Stopwatch __stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // If the wrapped synchronizer throws, only the Warning entry is written for this
                // call and no success entry follows.
                this.__item5.EnsureCacheCreated(viewIds);
                __stopWatch.Stop();
                this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, __stopWatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception __exception)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
                throw;
            }
        }
    }
}
