/*
 * Registers callbacks for items added to or removed from family reference collections; each call
 * returns the router, so calls chain.
 */
using System;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataProvider.Events;

namespace Eldeza.ModelsRepository.Events;

public interface IInstanceEventRouter
{
	public IInstanceEventRouter SubscribeOnAddFamilies(Action<EventPack<ReferenceCollectionFieldItemAddedEventArgs>> action);
	public IInstanceEventRouter SubscribeOnRemoveFamilies(Action<EventPack<ReferenceCollectionFieldItemRemovedEventArgs>> action);
}
