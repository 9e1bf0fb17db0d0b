using Eldeza.Container;

namespace Eldeza.EventBroker;

/// <summary>
/// A prepared broker place waiting for its subscriber; the place is removed when the lifetime ends.
/// </summary>
internal interface ISubscriberPreparation
{
    void SetSubscriber(IConcurrentEventSubscriber subscriber, IAsyncLifetime lifetime);
}
