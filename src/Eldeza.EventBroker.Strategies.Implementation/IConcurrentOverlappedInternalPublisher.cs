namespace Eldeza.EventBroker.Strategies.Implementation;

/// <summary>
/// A publisher whose deliveries may overlap; Raise hands over the messages held back so far.
/// </summary>
internal interface IConcurrentOverlappedInternalPublisher : IConcurrentInternalPublisher
{
    void Raise();
}
