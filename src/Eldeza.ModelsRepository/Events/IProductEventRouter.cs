/*
 * Registers callbacks on two reference collections, families and instances, each with separate
 * changed, added and removed events. One more subscription covers change events on any collection.
 * Every method returns the router itself, so several subscriptions can be chained in one
 * expression.
 */
using System;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataProvider.Events;

namespace Eldeza.ModelsRepository.Events;

public interface IProductEventRouter
{
	#region Family events

	public IProductEventRouter SubscribeOnChangeFamilyCollection(Action<EventPack<ReferenceCollectionFieldItemChangedEventArgs>> action);
	
	public IProductEventRouter SubscribeOnAddFamilies(Action<EventPack<ReferenceCollectionFieldItemAddedEventArgs>> action);

	public IProductEventRouter SubscribeOnRemoveFamilies(Action<EventPack<ReferenceCollectionFieldItemRemovedEventArgs>> action);

	#endregion
	
	#region Instance events

	public IProductEventRouter SubscribeOnChangeInstanceCollection(Action<EventPack<ReferenceCollectionFieldItemChangedEventArgs>> action);
	public IProductEventRouter SubscribeOnAddInstances(Action<EventPack<ReferenceCollectionFieldItemAddedEventArgs>> action);

	public IProductEventRouter SubscribeOnRemoveInstances(Action<EventPack<ReferenceCollectionFieldItemRemovedEventArgs>> action);

	#endregion

	/// <summary>
	/// Uses the same changed-event payload as the per-collection change subscriptions, but is not
	/// tied to one collection.
	/// </summary>
	public IProductEventRouter SubscribeOnChangeAnyCollections(Action<EventPack<ReferenceCollectionFieldItemChangedEventArgs>> action);
}
