namespace Eldeza.EventBroker.Strategies;

/// <summary>
/// Messages are collected and handed over in a loop, round after round without a pause.
/// </summary>
public interface ILoopWithoutPausePublishStrategy : IPublishStrategy;