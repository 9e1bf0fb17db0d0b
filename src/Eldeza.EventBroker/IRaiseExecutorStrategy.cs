namespace Eldeza.EventBroker;

/// <summary>
/// Marker of a raise executor strategy: on which thread a subscriber is called.
/// </summary>
public interface IRaiseExecutorStrategy;