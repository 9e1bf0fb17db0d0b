namespace Eldeza.EventBroker.Strategies;

/// <summary>
/// Each message goes to the subscriber as soon as it is published.
/// </summary>
public interface IStraightPublishStrategy : IPublishStrategy;