namespace Eldeza.EventBroker.Diagnostics;

/// <summary>
/// Told how messages move through the broker: queued for a subscriber, delivered, and each call of
/// a subscriber.
/// </summary>
public interface IEventBrokerDiagnosticsListener
{
    void OnMessagesQueued(ISubscriberHandle publisher, int count);

    void OnMessagesProcessed(ISubscriberHandle publisher, int count);

    void OnRaiseStarted(IConcurrentEventSubscriber subscriber, Type eventTopic);

    void OnRaiseReturned(IConcurrentEventSubscriber subscriber, Type eventTopic);
}
