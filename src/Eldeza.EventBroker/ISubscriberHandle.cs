namespace Eldeza.EventBroker;

/// <summary>
/// The broker's place for one subscriber.
/// </summary>
public interface ISubscriberHandle;