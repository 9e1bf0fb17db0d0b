/*
 * Converts untyped EventArgs into typed EventMessage entries on a list. The batch overload grows
 * capacity once, then adds each item through the single-item overload.
 */
namespace Eldeza.EventBroker.Strategies.Implementation;

internal static class ListExtensions
{
  public static void AddMessages<TEventArgs>(this List<EventMessage<TEventArgs>> messages,
    IReadOnlyList<EventArgs> arguments)
    where TEventArgs : EventArgs
  {
    Guard
      .ThrowIf
      .Argument
      .IsNull(arguments);

    Guard
      .ThrowIf
      .Argument
      .IsNull(messages);

    messages.EnsureCapacity(messages.Count + arguments.Count);

    for (var index = 0; index < arguments.Count; index++)
    {
      messages.AddMessage(arguments[index]);
    }
  }

  public static void AddMessage<TEventArgs>(this List<EventMessage<TEventArgs>> messages, EventArgs arguments)
    where TEventArgs : EventArgs
  {
    Guard
      .ThrowIf
      .Argument
      .IsNull(arguments);

    Guard
      .ThrowIf
      .Argument
      .IsNull(messages);

    // The cast throws InvalidCastException unless the argument's runtime type is TEventArgs or
    // derives from it.
    messages.Add(new EventMessage<TEventArgs>((TEventArgs)arguments));
  }
}
