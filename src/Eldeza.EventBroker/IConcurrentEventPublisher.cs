namespace Eldeza.EventBroker;

/// <summary>
/// Publishes messages for a topic type; every subscriber whose topic and message types the given
/// ones can be assigned to receives them.
/// </summary>
public interface IConcurrentEventPublisher
{
    void Publish(Type targetType, EventArgs args);

    void Publish(Type targetType, IReadOnlyList<EventArgs> argsList);
}
