/*
 * Forwards model, version-control and local-change-list notifications to the concurrent event
 * publisher, using the changed object's type as the topic. Model changes go out as batches, one
 * publish call per type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Guard;

namespace Eldeza.ModelsRepository.Implementation.Events;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentModelChangeDescriptionsPublisher : IConcurrentModelChangeDescriptionListener
{
	private readonly IConcurrentEventPublisher _eventPublisher;

	#region IConcurrentModelChangeDescriptionListener Members

	public ConcurrentModelChangeDescriptionsPublisher(IConcurrentEventPublisher eventPublisher)
	{
		ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
		_eventPublisher = eventPublisher;
	}

	public void OnModelChanged(Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<ModelChangeDescription> resultChanges)
	{
		ThrowIf.Argument.IsStructNotInitialized(resultChanges.IsValid, nameof(resultChanges));
		// GroupBy keeps first-appearance order for keys and for items. For example, changes
		// [a:TypeA, b:TypeB, c:TypeA] publish TypeA with [a, c], then TypeB with [b].
		var groupedByModelType =resultChanges.AsReadOnly().GroupBy(c => c.ChangedObjectType, c => c.EventArgs);
		foreach (var group in groupedByModelType)
		{
			PublishEvents(group.Key, group.ToList());
		}
	}

	/// <summary>
	/// Uses the same topic that ModelChangesProcessor gives to changes without an object type id.
	/// </summary>
	public void OnVCSChanged() => PublishEvent(typeof(DataProviderAccess.IRepositoryDataProvider), new DataProvider.Events.VCSChangedEventArgs());

	public void OnLocalChangesListChanged() => PublishEvent(typeof(DataProviderAccess.IRepositoryDataProvider), new DataProvider.Events.LocalChangesListChangedEventArgs());

	#endregion

	private void PublishEvents(Type topic, IReadOnlyList<EventArgs> argsList)
	{
		_eventPublisher.Publish(topic, argsList);
	}

	private void PublishEvent(Type topic, EventArgs args)
	{
		_eventPublisher.Publish(topic, args);
	}
}
