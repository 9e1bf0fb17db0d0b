namespace Eldeza.EventBroker;

/// <summary>
/// A publish strategy and the marker interface subscribers name it by.
/// </summary>
public interface IConcurrentPublishStrategyProvider
{
    IConcurrentPublishStrategy Strategy { get; }

    Type MarkInterface { get; }
}
