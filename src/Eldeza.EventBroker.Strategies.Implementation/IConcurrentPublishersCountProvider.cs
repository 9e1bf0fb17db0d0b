namespace Eldeza.EventBroker.Strategies.Implementation;

/// <summary>
/// How many publishers a publisher list holds.
/// </summary>
internal interface IConcurrentPublishersCountProvider
{
    int PublishersCount { get; }
}
