namespace Eldeza.EventBroker;

/// <summary>
/// A prepared place for a subscriber: messages published before the subscriber is set wait for it.
/// </summary>
public interface ISubscriberHandle<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy> : ISubscriberHandle
    where TEventArgs : EventArgs
    where TPublishStrategy : class, IPublishStrategy
    where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
{
    void SetSubscriber(IConcurrentEventSubscriber<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy> subscriber);
}
