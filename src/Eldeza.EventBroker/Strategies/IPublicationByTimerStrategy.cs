namespace Eldeza.EventBroker.Strategies;

/// <summary>
/// Messages are collected and handed over on each tick of a timer.
/// </summary>
public interface IPublicationByTimerStrategy : IPublishStrategy;