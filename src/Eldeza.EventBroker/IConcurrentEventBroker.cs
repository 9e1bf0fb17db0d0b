/*
 * Subscriber places are prepared and removed through the same four type arguments, so the handle
 * PrepareSubscriber returns is the one RemoveSubscriberAsync takes back.
 */
namespace Eldeza.EventBroker;

/// <summary>
/// Prepares and removes subscriber places in the publish strategy the subscriber names.
/// </summary>
public interface IConcurrentEventBroker
{
    ISubscriberHandle<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy> PrepareSubscriber<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>()
        where TEventArgs : EventArgs
        where TPublishStrategy : class, IPublishStrategy
        where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy;

    /// <summary>
    /// The returned task is the chosen strategy's own removal task.
    /// </summary>
    Task RemoveSubscriberAsync<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>(ISubscriberHandle<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy> subscriberHandle)
        where TEventArgs : EventArgs
        where TPublishStrategy : class, IPublishStrategy
        where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy;
}
