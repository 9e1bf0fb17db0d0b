namespace Eldeza.EventBroker.Strategies;

/// <summary>
/// The subscriber is called on the UI (CAD main) thread.
/// </summary>
public interface IUIThreadRaiseExecutorStrategy : IRaiseExecutorStrategy;