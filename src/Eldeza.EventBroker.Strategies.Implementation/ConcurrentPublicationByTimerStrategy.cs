/*
 * Buffers published event args in a store shared with a deferred publisher list, and flushes that
 * list on a fixed-interval timer. Publish calls only add to the store, while the timer's Elapsed
 * handler calls Raise on the list under a lock. Disposal stops the timer, then sets a stop flag
 * under the same lock, and only after that disposes the list and the store. Subscribers are
 * prepared and removed directly through the publisher list.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Timers;
using Timer = System.Timers.Timer;
using Eldeza.Infrastructure.Model.Exceptions;
using Prisarix;
using Prisarix.Extensions;
using Prisarix.Scaffolding;

namespace Eldeza.EventBroker.Strategies.Implementation
{
    /// <summary>
    /// Collects messages in a shared store and flushes all publishers on every timer tick, by
    /// default every 200 ms, whether or not anything was published.
    /// </summary>
    [PublishStrategy(typeof(IPublicationByTimerStrategy))]
    internal sealed class ConcurrentPublicationByTimerStrategy : BaseDisposable, IConcurrentPublishStrategy
    {
        /// <summary>
        /// Used when the caller passes no interval; System.Timers.Timer repeats by default, so a
        /// 200 ms interval gives about five flushes per second.
        /// </summary>
        private const int DefaultTimerIntervalInMs = 200;

        private readonly Timer _timer;
        /// <summary>
        /// This same instance is handed to the publisher list, which is how messages added by
        /// Publish reach Raise.
        /// </summary>
        private readonly SharedDeferredMessages _sharedDeferredMessages = new SharedDeferredMessages();

        private readonly ConcurrentDeferredPublisherList _publisherList;

        /// <summary>
        /// Serializes ticks, so a tick that overlaps a slow Raise waits for it instead of running
        /// beside it.
        /// </summary>
        private readonly object _raiseLock = new object();
        /// <summary>
        /// Read and written only under _raiseLock.
        /// </summary>
        private bool _raiseStopped;

        public ConcurrentPublicationByTimerStrategy(IConcurrentExceptionLogger logger, IReadOnlyList<IConcurrentRaiseExecutorStrategyProvider> raiseExecutorStrategyProviders,
            int timerIntervalInMs = DefaultTimerIntervalInMs)
        {
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            Guard.ThrowIf.Argument.IsNull(raiseExecutorStrategyProviders, nameof(raiseExecutorStrategyProviders));

            _publisherList = new ConcurrentDeferredPublisherList(logger, raiseExecutorStrategyProviders, _sharedDeferredMessages);

            // System.Timers.Timer rejects an interval of zero or less by throwing.
            _timer = new Timer(timerIntervalInMs);
            // Elapsed fires on a thread-pool thread, so Raise can run at the same time as Publish.
            _timer.Elapsed += OnElapsed;
            // The timer starts here, so the first tick can come one interval after construction,
            // with or without subscribers.
            _timer.Start();
        }

        private void OnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            lock (_raiseLock)
            {
                // Elapsed can still fire after the timer is disposed, so this flag keeps such a
                // tick away from the disposed list and store.
                if (_raiseStopped)
                {
                    return;
                }

                _publisherList.Raise();
            }
        }

        public void Publish(Type targetType, IReadOnlyList<EventArgs> argsList)
        {
            Guard.ThrowIf.Argument.IsNull(argsList, nameof(argsList));
            Guard.ThrowIf.Argument.IsNull(targetType, nameof(targetType));

            // An empty list is dropped here rather than passed on to the store.
            if (argsList.IsEmpty())
            {
                return;
            }

            // No flush is requested here; the next tick picks the messages up.
            _sharedDeferredMessages.TryAddMessages(targetType, argsList);
        }

        public void Publish(Type targetType, EventArgs args)
        {
            Guard.ThrowIf.Argument.IsNull(args, nameof(args));
            Guard.ThrowIf.Argument.IsNull(targetType, nameof(targetType));

            // Any result of the add is ignored, as in the list overload.
            _sharedDeferredMessages.TryAddMessage(targetType, args);
        }

        public ISubscriberHandle<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy> PrepareSubscriber<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>()
            where TEventArgs : EventArgs
            where TPublishStrategy : class, IPublishStrategy
            where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
        {
            return _publisherList.PrepareSubscriber<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>();
        }

        public Task RemoveSubscriberAsync<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>(ISubscriberHandle<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy> subscriberHandle)
            where TEventArgs : EventArgs
            where TPublishStrategy : class, IPublishStrategy
            where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
        {
            Guard.ThrowIf.Argument.IsNull(subscriberHandle, nameof(subscriberHandle));
            return _publisherList.RemoveSubscriberAsync(subscriberHandle);
        }

        /// <summary>
        /// The timer is stopped first so no tick runs Raise against a disposed publisher list or
        /// store.
        /// </summary>
        protected override void FreeManagedResources()
        {
            _timer.Dispose();
            // Taking the lock waits for a Raise already in progress, so the list is disposed only
            // after that Raise returns.
            lock (_raiseLock)
            {
                _raiseStopped = true;
            }
            _publisherList.Dispose();
            _sharedDeferredMessages.Dispose();
        }
    }
}
