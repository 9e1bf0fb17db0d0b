/*
 * Subscribes a plain delegate without a container-resolved subscriber. It wraps the action in a
 * ConcurrentActionSubscriber, asks the preparer for the preparations of that wrapper's type, and
 * hands the wrapper and the caller's lifetime to each one. Through SubscriberPreparation, removal
 * from the broker is then tied to that lifetime.
 */
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.EventBroker.Subscriptions
{
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    internal sealed class ConcurrentActionEventSubscriptionApplier : IConcurrentActionEventSubscriptionApplier
    {
        private readonly IConcurrentEventSubscriptionPreparer _eventSubscriptionPreparer;

        public ConcurrentActionEventSubscriptionApplier(IConcurrentEventSubscriptionPreparer eventSubscriptionPreparer)
        {
            Guard.ThrowIf.Argument.IsNull(eventSubscriptionPreparer);
            _eventSubscriptionPreparer = eventSubscriptionPreparer;
        }

        public void Subscribe<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>(
            IAsyncLifetime lifetime,
            Action<EventPack<TEventArgs>> action)
            where TEventArgs : EventArgs
            where TPublishStrategy : class, IPublishStrategy
            where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
        {
            Guard.ThrowIf.Argument.IsNull(lifetime);
            Guard.ThrowIf.Argument.IsNull(action);

            var subscriber = new ConcurrentActionSubscriber<TEventTopic, TEventArgs, TPublishStrategy,
                TRaiseExecutorStrategy>(action);
            // The wrapper declares a single subscriber interface built from the four type
            // arguments, so the preparer returns one preparation here.
            foreach (var subscriberPreparation in _eventSubscriptionPreparer.Prepare(subscriber.GetType()))
            {
                subscriberPreparation.SetSubscriber(subscriber, lifetime);
            }
        }
    }
}
