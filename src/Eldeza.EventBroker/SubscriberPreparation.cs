/*
 * Carries a subscriber handle that the broker issued before the subscriber instance existed, and
 * attaches the instance once it is built. SetSubscriber casts the instance to the matching closed
 * subscriber interface and passes it to the handle. It also registers a dispose action on the
 * lifetime that removes the handle from the broker.
 */
using Eldeza.Container;

namespace Eldeza.EventBroker
{
    internal sealed class
        SubscriberPreparation<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy> :
            ISubscriberPreparation
        where TEventArgs : EventArgs
        where TPublishStrategy : class, IPublishStrategy
        where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
    {
        private readonly IConcurrentEventBroker _eventBroker;

        private readonly ISubscriberHandle<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>
            _subscriberHandle;

        internal SubscriberPreparation(IConcurrentEventBroker eventBroker,
            ISubscriberHandle<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy> subscriberHandle)
        {
            Guard.ThrowIf.Argument.IsNull(eventBroker);
            Guard.ThrowIf.Argument.IsNull(subscriberHandle);
            _eventBroker = eventBroker;
            _subscriberHandle = subscriberHandle;
        }

        public void SetSubscriber(IConcurrentEventSubscriber subscriber, IAsyncLifetime lifetime)
        {
            Guard.ThrowIf.Argument.IsNull(subscriber);
            Guard.ThrowIf.Argument.IsNull(lifetime);
            try
            {
                // The cast throws InvalidCastException if the instance does not implement this
                // exact closed interface.
                _subscriberHandle.SetSubscriber(
                    (IConcurrentEventSubscriber<TEventTopic, TEventArgs, TPublishStrategy,
                        TRaiseExecutorStrategy>) subscriber);
            }
            finally
            {
                // Because this registration sits in finally, it also happens when the cast or the
                // handle call throws. The handle the broker issued is then still removed when the
                // lifetime ends.
                lifetime.AddDisposeAction(
                    () => _eventBroker.RemoveSubscriberAsync(_subscriberHandle));
            }
        }
    }
}
