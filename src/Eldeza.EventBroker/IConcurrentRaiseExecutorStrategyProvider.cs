namespace Eldeza.EventBroker;

/// <summary>
/// A raise executor strategy and the marker interface subscribers name it by.
/// </summary>
public interface IConcurrentRaiseExecutorStrategyProvider
{
    IConcurrentRaiseExecutorStrategy Strategy { get; }

    Type MarkInterface { get; }
}
