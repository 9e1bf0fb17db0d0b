using Eldeza.Container;

namespace Eldeza.EventBroker.Subscriptions;

/// <summary>
/// Subscribes an action for as long as the given lifetime lives.
/// </summary>
public interface IConcurrentActionEventSubscriptionApplier
{
    void Subscribe<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>(IAsyncLifetime lifetime, Action<EventPack<TEventArgs>> action)
        where TEventArgs : EventArgs
        where TPublishStrategy : class, IPublishStrategy
        where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy;
}
