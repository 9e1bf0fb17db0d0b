/*
 * The broker calls both Publish overloads on every registered strategy. It calls PrepareSubscriber
 * and RemoveSubscriberAsync only on the strategy registered under the subscriber's
 * TPublishStrategy marker.
 */
namespace Eldeza.EventBroker;

/// <summary>
/// One publish strategy: takes published messages and hands them to its subscribers in its own way.
/// </summary>
public interface IConcurrentPublishStrategy
{
    /// <summary>
    /// The broker returns early on an empty batch, so a list arriving from it holds at least one
    /// message.
    /// </summary>
    void Publish(Type targetType, IReadOnlyList<EventArgs> argsList);

    void Publish(Type targetType, EventArgs args);

    ISubscriberHandle<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy> PrepareSubscriber<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>()
        where TEventArgs : EventArgs
        where TPublishStrategy : class, IPublishStrategy
        where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy;

    Task RemoveSubscriberAsync<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>(ISubscriberHandle<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy> subscriberHandle)
        where TEventArgs : EventArgs
        where TPublishStrategy : class, IPublishStrategy
        where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy;
}
