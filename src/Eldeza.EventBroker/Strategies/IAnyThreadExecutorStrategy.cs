namespace Eldeza.EventBroker.Strategies;

/// <summary>
/// The subscriber is called on a thread-pool thread.
/// </summary>
public interface IAnyThreadExecutorStrategy : IRaiseExecutorStrategy;