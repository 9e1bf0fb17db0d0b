/*
 * Event router for families; each subscription returns the router, so subscriptions can be
 * chained.
 */
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataProvider.Events;

namespace Eldeza.ModelsRepository.Events;

public interface IFamilyEventRouter
{
    IFamilyEventRouter
        SubscribeOnChangePropertiesOrder(Action<EventPack<PropertyChangedEventArgs>> action);
}
