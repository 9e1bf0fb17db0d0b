/*
 * Publish strategies that pass every call to one
 * ConcurrentBatchedByPauseInEventStormingPublisherList, built from the logger, the executor
 * strategy providers and a pause duration. The abstract base checks arguments and forwards
 * publishes, subscriber preparation and subscriber removal to that list. All batching and timing
 * happen in the list. Two sealed subclasses fix the pause at 200 ms and 20 ms. Their
 * PublishStrategy attributes name the strategy interface each one is registered for.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Eldeza.Infrastructure.Model.Exceptions;
using Prisarix;
using Prisarix.Scaffolding;

namespace Eldeza.EventBroker.Strategies.Implementation
{
    [PublishStrategy(typeof(IPublicationOnPause200MsInEventStormingStrategy))]
    internal sealed class ConcurrentPublicationOnPause200MsInEventStormingStrategy : ConcurrentPublicationOnPauseInEventStormingStrategy
    {
        /// <summary>
        /// Turned into a 200 ms TimeSpan and passed to the base constructor, which hands it to the
        /// publisher list.
        /// </summary>
        private const int PauseDurationInMs = 200;

        public ConcurrentPublicationOnPause200MsInEventStormingStrategy(IConcurrentExceptionLogger logger,
            IReadOnlyList<IConcurrentRaiseExecutorStrategyProvider> raiseExecutorStrategyProviders)
            : base(logger, raiseExecutorStrategyProviders, TimeSpan.FromMilliseconds(PauseDurationInMs))
        {
            // The base constructor has already run the same checks, so a null argument throws
            // there first.
            Guard.ThrowIf.Argument.IsNull(raiseExecutorStrategyProviders, nameof(raiseExecutorStrategyProviders));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        }
    }

    [PublishStrategy(typeof(IPublicationOnPause20MsInEventStormingStrategy))]
    internal sealed class ConcurrentPublicationOnPause20MsInEventStormingStrategy : ConcurrentPublicationOnPauseInEventStormingStrategy
    {
        /// <summary>
        /// Same as the 200 ms variant, only with a 20 ms pause.
        /// </summary>
        private const int PauseDurationInMs = 20;

        public ConcurrentPublicationOnPause20MsInEventStormingStrategy(IConcurrentExceptionLogger logger,
            IReadOnlyList<IConcurrentRaiseExecutorStrategyProvider> raiseExecutorStrategyProviders)
            : base(logger, raiseExecutorStrategyProviders, TimeSpan.FromMilliseconds(PauseDurationInMs))
        {
            Guard.ThrowIf.Argument.IsNull(raiseExecutorStrategyProviders, nameof(raiseExecutorStrategyProviders));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        }
    }

    internal abstract class ConcurrentPublicationOnPauseInEventStormingStrategy : IConcurrentPublishStrategy
    {
        /// <summary>
        /// Created once per strategy and shared by every target type and subscriber this strategy
        /// serves.
        /// </summary>
        private readonly ConcurrentBatchedByPauseInEventStormingPublisherList _publisherList;

        protected ConcurrentPublicationOnPauseInEventStormingStrategy(IConcurrentExceptionLogger logger, IReadOnlyList<IConcurrentRaiseExecutorStrategyProvider> raiseExecutorStrategyProviders,
            TimeSpan pauseDuration)
        {
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            Guard.ThrowIf.Argument.IsNull(raiseExecutorStrategyProviders, nameof(raiseExecutorStrategyProviders));

            _publisherList = new ConcurrentBatchedByPauseInEventStormingPublisherList(logger, raiseExecutorStrategyProviders, pauseDuration);
        }

        public void Publish(Type targetType, IReadOnlyList<EventArgs> argsList)
        {
            Guard.ThrowIf.Argument.IsNull(argsList, nameof(argsList));
            Guard.ThrowIf.Argument.IsNull(targetType, nameof(targetType));

            // Messages go to the publisher list together with their target type; when they reach
            // subscribers is decided there, not here.
            _publisherList.TryAddMessages(targetType, argsList);
        }

        public void Publish(Type targetType, EventArgs args)
        {
            Guard.ThrowIf.Argument.IsNull(targetType, nameof(targetType));
            Guard.ThrowIf.Argument.IsNull(args, nameof(args));

            // The single-message path hands one EventArgs to the same list.
            _publisherList.TryAddMessage(targetType, args);
        }

        public ISubscriberHandle<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy> PrepareSubscriber<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>()
            where TEventArgs : EventArgs
            where TPublishStrategy : class, IPublishStrategy
            where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
        {
            // Preparation and removal both go through the same list, so a handle is prepared and
            // removed on one list.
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
    }
}
