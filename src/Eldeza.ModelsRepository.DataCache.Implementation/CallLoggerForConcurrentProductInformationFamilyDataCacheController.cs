/*
 * Logs each event notification delivered to a wrapped subscriber of custom family, family
 * description and product instance events, and forwards it unchanged. The constructor casts one
 * object to four subscriber interface views. Each OnRaise overload logs the pack, forwards it
 * through the view that declares it, and logs the returned Task with elapsed milliseconds. Timing
 * and the catch cover only the synchronous part of the forwarded call: the Task is returned
 * without awaiting, so its later completion or fault is neither timed nor logged here.
 */
#nullable enable

using System;
using System.Diagnostics;
using System.Text;
using System.Threading.Tasks;
using Eldeza.EventBroker;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using System.Linq;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    /// <summary>
    /// [DebuggerStepThrough] keeps the debugger out of these wrapper bodies. The strategy type
    /// arguments are part of each subscriber interface type, so the constructor casts require the
    /// object to implement those exact closed types.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass()]
    internal sealed class CallLoggerForConcurrentProductInformationFamilyDataCacheController: global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Products.IProductInstance, global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, global::Eldeza.EventBroker.IConcurrentEventSubscriber, global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.ICustomFamily, global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.IReadOnlyCustomFamilyDescription, global::Eldeza.ModelsRepository.DataProvider.Events.ReferenceCollectionFieldItemChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>
    {
        /// <summary>
        /// All four fields hold the same constructor argument, each viewed through a different
        /// subscriber interface.
        /// </summary>
        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber __item0;
        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.ICustomFamily, global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item1;
        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.IReadOnlyCustomFamilyDescription, global::Eldeza.ModelsRepository.DataProvider.Events.ReferenceCollectionFieldItemChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item2;
        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Products.IProductInstance, global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item3;
        /// <summary>
        /// Gets Debug lines for entry to and exit from each OnRaise, and a Warning on a synchronous
        /// throw.
        /// </summary>
        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        /// <summary>
        /// Both guard calls check for null before the casts. Each explicit cast throws
        /// InvalidCastException when the object lacks that interface, so construction fails unless
        /// all four are implemented.
        /// </summary>
        internal CallLoggerForConcurrentProductInformationFamilyDataCacheController(object __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber) __value;
            __item1 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.ICustomFamily, global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>) __value;
            __item2 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.IReadOnlyCustomFamilyDescription, global::Eldeza.ModelsRepository.DataProvider.Events.ReferenceCollectionFieldItemChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>) __value;
            __item3 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Products.IProductInstance, global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>) __value;
        }
        /// <summary>
        /// Handles packs of InstancePropertyChangedEventArgs and forwards them through __item1, the
        /// custom family subscriber view.
        /// </summary>
        public global::System.Threading.Tasks.Task OnRaise(global::Eldeza.EventBroker.EventPack<global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs> pack)
        {
            string methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductInformationFamilyDataCacheController.OnRaise";
            StringBuilder __arguments = new StringBuilder();
            __arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs> pack = ");
            __arguments.Append($"{pack} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, __arguments.ToString());
            global::System.Diagnostics.Stopwatch stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The Task from the wrapped subscriber is handed back as is. The logged elapsed
                // time ends when the call returns, which for an asynchronous handler can be before
                // its work finishes.
                var __result = __item1.OnRaise(pack);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception __ex)
            {
                // Only an exception thrown before the Task is returned reaches this catch; a fault
                // stored in the returned Task passes through unlogged to whoever awaits it.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                throw;
            }
        }
        /// <summary>
        /// Handles packs of ReferenceCollectionFieldItemChangedEventArgs through __item2, the
        /// family description subscriber view. Both overloads log the same method name, and the
        /// argument type prefix shows which one ran.
        /// </summary>
        public global::System.Threading.Tasks.Task OnRaise(global::Eldeza.EventBroker.EventPack<global::Eldeza.ModelsRepository.DataProvider.Events.ReferenceCollectionFieldItemChangedEventArgs> pack)
        {
            string methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductInformationFamilyDataCacheController.OnRaise";
            StringBuilder __arguments = new StringBuilder();
            __arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataProvider.Events.ReferenceCollectionFieldItemChangedEventArgs> pack = ");
            __arguments.Append($"{pack} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, __arguments.ToString());
            global::System.Diagnostics.Stopwatch stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result = __item2.OnRaise(pack);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                throw;
            }
        }
    }
 }
