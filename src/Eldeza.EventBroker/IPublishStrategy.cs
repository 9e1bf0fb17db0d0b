namespace Eldeza.EventBroker;

/// <summary>
/// Marker of a publish strategy: how published messages are grouped and when they are handed to a
/// subscriber. A subscriber names the marker interface of the strategy it wants.
/// </summary>
public interface IPublishStrategy;