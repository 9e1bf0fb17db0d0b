namespace Eldeza.EventBroker;

/// <summary>
/// Receives the messages of type TEventArgs published for TEventTopic, grouped and delivered as the
/// two strategies say.
/// </summary>
public interface IConcurrentEventSubscriber<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy> : IConcurrentEventSubscriber
    where TEventArgs : EventArgs
    where TPublishStrategy : class, IPublishStrategy
    where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
{
    Task OnRaise(EventPack<TEventArgs> pack);
}
