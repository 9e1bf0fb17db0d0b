namespace Eldeza.EventBroker.Strategies.Implementation;

/// <summary>
/// The publisher a strategy keeps for one subscriber: it takes the messages meant for that
/// subscriber; disposing it waits for the messages being delivered.
/// </summary>
internal interface IConcurrentInternalPublisher : IAsyncDisposable
{
    void Add(EventArgs args);

    void Add(IReadOnlyList<EventArgs> argsList);
}
