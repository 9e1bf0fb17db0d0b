namespace Eldeza.EventBroker.Strategies.Implementation;

/// <summary>
/// A deferred publisher that is also the subscriber's handle in the broker.
/// </summary>
internal interface IConcurrentDeferredOverlappedInternalPublisher<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy> : IConcurrentDeferredOverlappedInternalPublisher, ISubscriberHandle<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>
    where TEventArgs : EventArgs
    where TPublishStrategy : class, IPublishStrategy
    where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
{
}
