namespace Eldeza.EventBroker.Strategies;

/// <summary>
/// Messages are collected and handed over when the UI thread becomes idle.
/// </summary>
public interface IPublicationOnUiIdleStrategy : IPublishStrategy;