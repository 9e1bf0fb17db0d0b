namespace Eldeza.EventBroker.Strategies.Implementation;

/// <summary>
/// An internal publisher that is also the subscriber's handle in the broker.
/// </summary>
internal interface IConcurrentInternalPublisher<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy> : IConcurrentInternalPublisher, ISubscriberHandle<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>
    where TEventArgs : EventArgs
    where TPublishStrategy : class, IPublishStrategy
    where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
{
}
