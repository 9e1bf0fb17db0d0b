namespace Eldeza.EventBroker;

/// <summary>
/// Any event subscriber; resolving one from the container subscribes it to the broker.
/// </summary>
public interface IConcurrentEventSubscriber;