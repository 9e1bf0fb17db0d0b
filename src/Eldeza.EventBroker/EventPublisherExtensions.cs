namespace Eldeza.EventBroker;

/// <summary>
/// Publishing with the topic given as a type argument.
/// </summary>
public static class EventPublisherExtensions
{
    public static void Publish<TEventTopic>(this IConcurrentEventPublisher eventPublisher, EventArgs args)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
        Guard.ThrowIf.Argument.IsNull(args);

        eventPublisher.Publish(typeof(TEventTopic), args);
    }
}
