namespace Eldeza.EventBroker.Strategies;

/// <summary>
/// Messages are collected and handed over in a loop, with a pause between rounds.
/// </summary>
public interface ILoopPublishStrategy : IPublishStrategy;