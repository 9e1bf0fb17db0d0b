namespace Eldeza.EventBroker.Strategies.Implementation;

/// <summary>
/// A publisher fed from messages kept aside for all publishers of a strategy (SharedDeferredMessages).
/// </summary>
internal interface IConcurrentDeferredOverlappedInternalPublisher : IAsyncDisposable
{
    /// <summary>
    /// The topic and message types this publisher takes.
    /// </summary>
    PublisherDefinition Definition { get; }

    /// <summary>
    /// True once its subscriber is set and until it is disposed.
    /// </summary>
    bool CanRaise { get; }

    /// <summary>
    /// Delivers those of the messages that are of its message type.
    /// </summary>
    void Raise(ReadOnlySpan<EventArgs> args);
}
