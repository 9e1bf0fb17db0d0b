namespace Eldeza.EventBroker.Strategies.Implementation;

/// <summary>
/// A publisher that delivers its messages as one batch once they stop coming for a while; the
/// shared dispatcher thread calls ProcessEvents.
/// </summary>
internal interface IConcurrentBatchedByPauseInEventStormingInternalPublisher : IConcurrentInternalPublisher
{
    void ProcessEvents();
}
