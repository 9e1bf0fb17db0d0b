namespace Eldeza.EventBroker.Strategies;

/// <summary>
/// Messages are collected while they keep coming and handed over after 200 ms without a new one.
/// </summary>
public interface IPublicationOnPause200MsInEventStormingStrategy : IPublishStrategy;