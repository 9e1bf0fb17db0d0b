namespace Eldeza.EventBroker.Strategies;

/// <summary>
/// Messages are collected while they keep coming and handed over after 20 ms without a new one.
/// </summary>
public interface IPublicationOnPause20MsInEventStormingStrategy : IPublishStrategy;