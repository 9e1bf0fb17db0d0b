namespace Eldeza.EventBroker.Strategies.Implementation;

/// <summary>
/// A loop publisher that is also the subscriber's handle in the broker.
/// </summary>
internal interface IConcurrentLoopInternalPublisher<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy> : IConcurrentLoopInternalPublisher, IConcurrentInternalPublisher<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>
    where TEventArgs : EventArgs
    where TPublishStrategy : class, IPublishStrategy
    where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
{
}
