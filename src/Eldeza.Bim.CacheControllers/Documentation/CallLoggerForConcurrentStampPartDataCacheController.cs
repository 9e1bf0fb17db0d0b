/*
 * Wraps one object that serves as three subscriber interfaces and forwards each call to it. Around
 * each call it writes a debug entry with the arguments, then a debug entry with the result and
 * elapsed milliseconds, or a warning with the exception before rethrowing it. The constructor is
 * the only place state is set: the logger and three typed views of the same object, none of which
 * change afterwards. Every member runs the same steps in the same order: log the call, start a
 * stopwatch, call through, stop the watch, log the outcome.
 */
using System;

using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

using Eldeza.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.DataProvider.Events;
using Eldeza.ModelsRepository.Views;

namespace Eldeza.Bim.CacheControllers.Documentation
{
    /// <exclude />
    [System.Diagnostics.DebuggerStepThrough]
    [Eldeza.Interceptors.InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentStampPartDataCacheController : IConcurrentRepositoryDescriptionRouterSubscriber, IConcurrentEventSubscriber<IProductView, InstancePropertyChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy>, IConcurrentEventSubscriber
    {
        readonly IConcurrentEventSubscriber __item0;

        /// <summary>
        /// The generic subscriber view of the wrapped object, used only by OnRaise.
        /// </summary>
        readonly IConcurrentEventSubscriber<IProductView, InstancePropertyChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy> __item1;

        /// <summary>
        /// The router subscriber view, shared by Subscribe and the Priority getter.
        /// </summary>
        readonly IConcurrentRepositoryDescriptionRouterSubscriber __item2;

        readonly ILogger _logger;

        /// <summary>
        /// __value is typed as object so that one instance can be cast to all three interfaces
        /// below.
        /// </summary>
        internal CallLoggerForConcurrentStampPartDataCacheController(object __value, ILogger logger)
        {
            ThrowIf.Argument.IsNull(__value, nameof(__value));
            ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            // Each explicit cast throws InvalidCastException when __value lacks that interface, so
            // a wrapper is only built around an object that implements all three.
            __item0 = (IConcurrentEventSubscriber)__value;
            __item1 = (IConcurrentEventSubscriber<IProductView, InstancePropertyChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy>)__value;
            __item2 = (IConcurrentRepositoryDescriptionRouterSubscriber)__value;
        }


        /// <summary>
        /// This is an explicit interface implementation, so it can only be reached through the
        /// generic subscriber interface and not through the class.
        /// </summary>
        System.Threading.Tasks.Task IConcurrentEventSubscriber<IProductView, InstancePropertyChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy>.OnRaise(EventPack<InstancePropertyChangedEventArgs> pack)
        {
            // Log entries carry this literal rather than the runtime type's name, so searching
            // logs by this class's name finds nothing.
            const string __method = "Eldeza.Bim.CacheControllers.Documentation.ConcurrentStampPartDataCacheController.OnRaise";
            {
                var __arguments = new System.Text.StringBuilder();
                // The interpolation calls pack's ToString; a null pack renders as nothing after
                // the equals sign.
                __arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs> pack = {pack} ");
                _logger.Debug("{MethodName} is called {Arguments}", __method, __arguments.ToString());
            }
            // Timing starts after the "is called" entry, so the cost of writing that entry is left
            // out of the reported milliseconds.
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The measured time ends when the Task is returned, not when it completes; an
                // exception raised inside the returned task surfaces where it is awaited, not in
                // the catch below.
                var __result = __item1.OnRaise(pack);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __method, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception __exception)
            {
                // On this path the stopwatch is left running and no elapsed time is logged.
                _logger.Warning("{MethodName} throws {@Exception}", __method, __exception);
                // The bare throw rethrows the same exception with its original stack trace, so
                // callers see the wrapped object's failure unchanged.
                throw;
            }
        }


        public void Subscribe(IRepositoryDescriptionRouterWithNoneData router)
        {
            const string __method = "Eldeza.Bim.CacheControllers.Documentation.ConcurrentStampPartDataCacheController.Subscribe";
            {
                var __arguments = new System.Text.StringBuilder();
                __arguments.Append($"Eldeza.DescriptionRouters.DescriptionRouters.IRepositoryDescriptionRouterWithNoneData router = {router} ");
                _logger.Debug("{MethodName} is called {Arguments}", __method, __arguments.ToString());
            }
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item2.Subscribe(router);
                __stopwatch.Stop();
                // Subscribe returns nothing, so this entry has no {ReturnValue} placeholder.
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __method, __stopwatch.ElapsedMilliseconds);
            }
            catch (Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __method, __exception);
                throw;
            }
        }


        public SubscriberPriority Priority
        {
            get
            {
                const string __method = "Eldeza.Bim.CacheControllers.Documentation.ConcurrentStampPartDataCacheController.get_Priority";
                {
                    var __arguments = new System.Text.StringBuilder();
                    // The builder stays empty because a getter takes no arguments, so the
                    // Arguments slot is logged as empty text.
                    _logger.Debug("{MethodName} is called {Arguments}", __method, __arguments.ToString());
                }
                var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Each read of Priority is forwarded and logged again, so code that reads it
                    // in a loop writes one pair of debug entries per read.
                    var __result = __item2.Priority;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __method, __result, __stopwatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (Exception __exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __method, __exception);
                    throw;
                }
            }
        }
    }
}
