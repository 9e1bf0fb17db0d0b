/*
 * Wraps an event subscriber that handles both LocalChangesListChangedEventArgs and
 * VCSChangedEventArgs packs, and logs each OnRaise call. The constructor casts one object to the
 * three subscriber interfaces. Each OnRaise overload forwards through the field typed for its
 * event argument and logs the call and the returned Task at Debug. Exceptions thrown before the
 * Task is returned are logged at Warning and rethrown.
 */
using Eldeza.ModelsRepository.DataProvider.Events;
using Eldeza.ModelsRepository.DataProvider;
using System;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Prisarix.Common.Logging;
using System.Diagnostics;
using System.Text;
using System.Threading.Tasks;
namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [Eldeza.Interceptors.InterceptorProxyClassAttribute]
    internal sealed class CallLoggerForConcurrentVCSDataCacheUpdater : IConcurrentEventSubscriber<object, VCSChangedEventArgs, IStraightPublishStrategy, IAnyThreadExecutorStrategy>, IConcurrentEventSubscriber, IConcurrentEventSubscriber<object, LocalChangesListChangedEventArgs, IStraightPublishStrategy, IAnyThreadExecutorStrategy>
    {
        private readonly IConcurrentEventSubscriber __item0;
        private readonly IConcurrentEventSubscriber<object, global::Eldeza.ModelsRepository.DataProvider.Events.LocalChangesListChangedEventArgs, IStraightPublishStrategy, IAnyThreadExecutorStrategy> __item1;
        private readonly IConcurrentEventSubscriber<object, global::Eldeza.ModelsRepository.DataProvider.Events.VCSChangedEventArgs, IStraightPublishStrategy, IAnyThreadExecutorStrategy> __item2;
        private readonly ILogger _logger;
        /// <summary>
        /// Each cast throws InvalidCastException when __value lacks that interface, so a subscriber
        /// handling only one of the two event types is rejected here at construction.
        /// </summary>
        internal CallLoggerForConcurrentVCSDataCacheUpdater(object __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = (IConcurrentEventSubscriber)__value;
            __item1 = (IConcurrentEventSubscriber<object, global::Eldeza.ModelsRepository.DataProvider.Events.LocalChangesListChangedEventArgs, IStraightPublishStrategy, IAnyThreadExecutorStrategy>)__value;
            __item2 = (IConcurrentEventSubscriber<object, global::Eldeza.ModelsRepository.DataProvider.Events.VCSChangedEventArgs, IStraightPublishStrategy, IAnyThreadExecutorStrategy>)__value;
        }
        /// <summary>
        /// The inner OnRaise's Task is returned without being awaited. The elapsed time therefore
        /// measures only until the Task is handed back, and a fault inside that Task is neither
        /// caught nor logged by this wrapper. Only exceptions thrown before the Task is returned
        /// reach the catch.
        /// </summary>
        public Task OnRaise(EventPack<global::Eldeza.ModelsRepository.DataProvider.Events.LocalChangesListChangedEventArgs> pack)
        {
            string __methodNameOnceForLogging = @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentVCSDataCacheUpdater.OnRaise";
            System.Text.StringBuilder __args = new System.Text.StringBuilder();
            __args.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataProvider.Events.LocalChangesListChangedEventArgs> pack = {pack} ");
            LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", __methodNameOnceForLogging, __args.ToString());
            global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                System.Threading.Tasks.Task __returnValueOnceForLogging = this.__item1.OnRaise(pack);
                __stopwatch.Stop();
                // ReturnValue is the Task object itself, so the entry shows the task rather than
                // the outcome of handling the event.
                LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodNameOnceForLogging, __returnValueOnceForLogging, __stopwatch.ElapsedMilliseconds);
                return __returnValueOnceForLogging;
            }
            catch (System.Exception __ex)
            {
                LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", __methodNameOnceForLogging, __ex);
                throw;
            }
        }
        /// <summary>
        /// Same shape as the overload above, forwarding through __item2. Both overloads log the
        /// same method name, so the pack type in the argument text is what tells the two events
        /// apart.
        /// </summary>
        public Task OnRaise(EventPack<global::Eldeza.ModelsRepository.DataProvider.Events.VCSChangedEventArgs> pack)
        {
            string __methodNameOnceForLogging = @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentVCSDataCacheUpdater.OnRaise";
            System.Text.StringBuilder __args = new System.Text.StringBuilder();
            __args.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataProvider.Events.VCSChangedEventArgs> pack = {pack} ");
            LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", __methodNameOnceForLogging, __args.ToString());
            global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                System.Threading.Tasks.Task __returnValueOnceForLogging = this.__item2.OnRaise(pack);
                __stopwatch.Stop();
                LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodNameOnceForLogging, __returnValueOnceForLogging, __stopwatch.ElapsedMilliseconds);
                return __returnValueOnceForLogging;
            }
            catch (System.Exception __ex)
            {
                LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", __methodNameOnceForLogging, __ex);
                throw;
            }
        }
    }
}
