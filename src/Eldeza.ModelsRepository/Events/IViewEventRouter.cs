/*
 * The same fluent subscription shape, limited to families: changed, added and removed events on
 * the family reference collection, each call returning the router for chaining.
 */
using System;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataProvider.Events;

namespace Eldeza.ModelsRepository.Events;

public interface IViewEventRouter
{
	public IViewEventRouter SubscribeOnChangeFamilyCollection(Action<EventPack<ReferenceCollectionFieldItemChangedEventArgs>> action);
	
	public IViewEventRouter SubscribeOnAddFamilies(Action<EventPack<ReferenceCollectionFieldItemAddedEventArgs>> action);
	
	public IViewEventRouter SubscribeOnRemoveFamilies(Action<EventPack<ReferenceCollectionFieldItemRemovedEventArgs>> action);
}
