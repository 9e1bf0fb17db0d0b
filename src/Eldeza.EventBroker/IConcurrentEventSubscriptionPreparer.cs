namespace Eldeza.EventBroker;

/// <summary>
/// Prepares a broker place for each subscriber interface a component type implements.
/// </summary>
internal interface IConcurrentEventSubscriptionPreparer
{
    IReadOnlyList<ISubscriberPreparation> Prepare(Type componentType);
}
