/*
 * Pairs an event's arguments with the type of the changed object. Both are required, and the type
 * later serves as the publish topic.
 */
using System;
using Guard;

namespace Eldeza.ModelsRepository.Implementation.Events;

internal sealed class ModelChangeDescription
{
	public ModelChangeDescription(EventArgs eventArgs, Type changedObjectType)
	{
		ThrowIf.Argument.IsNull(changedObjectType, nameof(changedObjectType));
		ThrowIf.Argument.IsNull(eventArgs, nameof(eventArgs));

		EventArgs = eventArgs;
		ChangedObjectType = changedObjectType;
	}

	public EventArgs EventArgs { get; }
	public Type ChangedObjectType { get; }
}
