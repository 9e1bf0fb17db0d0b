/*
 * Subscription handle that, on Unsubscribe, passes itself to the callback given at construction,
 * so the owner can find the entry keyed by this object.
 */
using System;
using Guard;

namespace Eldeza.ModelsRepository.Implementation.Events;

internal sealed class EventSubscription :
	IEventSubscription
{
	private readonly Action<IEventSubscription> _unsubscribeAction;

	public EventSubscription(Action<IEventSubscription> unsubscribeAction)
	{
		ThrowIf.Argument.IsNull(unsubscribeAction, nameof(unsubscribeAction));
		_unsubscribeAction = unsubscribeAction;
	}

	#region IEventSubscription Members

	public void Unsubscribe() => _unsubscribeAction(this);

	#endregion
}
