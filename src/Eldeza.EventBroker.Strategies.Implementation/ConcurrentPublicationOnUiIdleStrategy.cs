/*
 * Publish strategy that collects messages in a SharedDeferredMessages store and flushes them
 * through a ConcurrentDeferredPublisherList on a background task. Each publish the store accepts
 * calls ScheduleRaise. ScheduleRaise uses the three-valued _state to keep at most one flush task
 * running and to repeat the flush when messages arrive during it. Before each flush the task
 * passes an empty action to the dispatcher manager's Invoke. The publisher list shares the store
 * and also prepares and removes subscribers.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Prisarix;
using Prisarix.Scaffolding;
using Eldeza.Infrastructure.Model.Exceptions;
using Eldeza.Core;
using System.Threading;

namespace Eldeza.EventBroker.Strategies.Implementation
{
    [PublishStrategy(typeof(IPublicationOnUiIdleStrategy))]
    internal sealed class ConcurrentPublicationOnUiIdleStrategy : BaseDisposable, IConcurrentPublishStrategy
    {
        /// <summary>
        /// Called means a flush task is running and nothing has arrived since it last set the
        /// state; CalledAgain means a publish happened after that.
        /// </summary>
        private const int NotCalled = 0;
        private const int Called = 1;
        private const int CalledAgain = 2;

        private readonly SharedDeferredMessages _sharedDeferredMessages = new SharedDeferredMessages();
        private readonly ConcurrentDeferredPublisherList _publisherList;
        private readonly IConcurrentUIDispatcherManager _dispatcherManager;

        /// <summary>
        /// NotCalled, Called or CalledAgain. It is not NotCalled while a flush is scheduled, so bursts of
        /// publishes start at most one background flush.
        /// </summary>
        private int _state;

        public ConcurrentPublicationOnUiIdleStrategy(IConcurrentExceptionLogger logger, IReadOnlyList<IConcurrentRaiseExecutorStrategyProvider> raiseExecutorStrategyProviders,
            IConcurrentUIDispatcherManager dispatcherManager)
        {
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            Guard.ThrowIf.Argument.IsNull(raiseExecutorStrategyProviders, nameof(raiseExecutorStrategyProviders));
            Guard.ThrowIf.Argument.IsNull(dispatcherManager, nameof(dispatcherManager));

            // The list receives the same store, so its Raise sees messages that Publish put there.
            _publisherList = new ConcurrentDeferredPublisherList(logger, raiseExecutorStrategyProviders, _sharedDeferredMessages);
            _dispatcherManager = dispatcherManager;
        }
        public void Publish(Type targetType, IReadOnlyList<EventArgs> argsList)
        {
            Guard.ThrowIf.Argument.IsNull(argsList, nameof(argsList));
            Guard.ThrowIf.Argument.IsNull(targetType, nameof(targetType));

            // A flush is scheduled only when the store accepts the messages.
            if (_sharedDeferredMessages.TryAddMessages(targetType, argsList))
            {
                ScheduleRaise();
            }
        }
        public void Publish(Type targetType, EventArgs args)
        {
            Guard.ThrowIf.Argument.IsNull(args, nameof(args));
            Guard.ThrowIf.Argument.IsNull(targetType, nameof(targetType));

            if (_sharedDeferredMessages.TryAddMessage(targetType, args))
            {
                ScheduleRaise();
            }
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


        private void ScheduleRaise()
        {
            // Every publish sets CalledAgain, and only the one that found NotCalled starts a task;
            // a second publish before the flush finishes finds Called or CalledAgain and starts
            // none.
            if (Interlocked.Exchange(ref _state, CalledAgain) == NotCalled)
            {
                Task.Run(() =>
                {
                    // With no publish during Raise the state is still Called, the compare-exchange
                    // sets NotCalled and the loop ends; one publish during Raise leaves
                    // CalledAgain, the compare-exchange fails and Invoke and Raise run again.
                    do
                    {
                        // An empty action is passed to Invoke; the flush continues once Invoke
                        // returns.
                        _dispatcherManager.Invoke(() =>
                        {
                        });

                        // Set before Raise so any publish from here on is caught by the loop
                        // condition.
                        Interlocked.Exchange(ref _state, Called);
                        _publisherList.Raise();

                        // The state is reset only after Raise, so messages added during Raise cannot
                        // schedule a second flush; instead they set CalledAgain and this flush repeats.
                    }
                    while (Interlocked.CompareExchange(ref _state, NotCalled, Called) != Called);
                });
            }
        }

        protected override void FreeManagedResources()
        {
            // The publisher list is disposed before the store it shares.
            _publisherList.Dispose();
            _sharedDeferredMessages.Dispose();
        }
    }
}
