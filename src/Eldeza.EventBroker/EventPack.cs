/*
 * Defines the unit that a subscriber receives. EventMessage wraps one non-null event args object.
 * EventPack is a read-only list of messages with two forms: one holds a single message without a
 * backing list, and the other wraps a supplied list. The static EventPack.Create chooses the form,
 * so callers never name the nested classes.
 */
using System.Collections;
using Prisarix.Collections.WriteProtected.ReadOnly;

namespace Eldeza.EventBroker
{
    /// <summary>
    /// This is a struct, so default(EventMessage&lt;T&gt;) skips the constructor and carries a null
    /// EventArgs.
    /// </summary>
    public readonly struct EventMessage<TEventArgs> where TEventArgs : EventArgs
    {
        public EventMessage(TEventArgs eventArgs)
        {
            Guard.ThrowIf.Argument.IsNull(eventArgs);
            EventArgs = eventArgs;
        }

        public TEventArgs EventArgs { get; }
    }

    public abstract class EventPack<TEventArgs> : IReadOnlyList<EventMessage<TEventArgs>>
        where TEventArgs : EventArgs
    {
        public abstract IEnumerator<EventMessage<TEventArgs>> GetEnumerator();

        /// <summary>
        /// The non-generic enumerator forwards to the typed one, so both yield the same sequence.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public abstract int Count { get; }

        public abstract EventMessage<TEventArgs> this[int index] { get; }

        internal sealed class SingleEventPack : EventPack<TEventArgs>
        {
            private readonly EventMessage<TEventArgs> _message;

            public SingleEventPack(EventMessage<TEventArgs> message)
            {
                _message = message;
            }

            public override IEnumerator<EventMessage<TEventArgs>> GetEnumerator()
            {
                yield return _message;
            }

            public override int Count => 1;

            public override EventMessage<TEventArgs> this[int index]
            {
                get
                {
                    // Both bounds are 0 because this pack always holds exactly one message.
                    Guard.ThrowIf.Argument.OutOfRange(index, 0, 0);
                    return _message;
                }
            }
        }

        internal sealed class MultipleEventPack : EventPack<TEventArgs>
        {
            /// <summary>
            /// The list is kept by reference and not copied, so later changes to a mutable list
            /// behind it show through Count and the indexer.
            /// </summary>
            private readonly IReadOnlyList<EventMessage<TEventArgs>> _messages;

            public MultipleEventPack(IReadOnlyList<EventMessage<TEventArgs>> messages)
            {
                Guard.ThrowIf.Argument.IsNull(messages);
                _messages = messages;
            }

            public override IEnumerator<EventMessage<TEventArgs>> GetEnumerator()
            {
                return _messages.GetEnumerator();
            }

            public override int Count => _messages.Count;
            /// <summary>
            /// Indexing goes straight to the wrapped list, so an out-of-range index is handled by
            /// that list.
            /// </summary>
            public override EventMessage<TEventArgs> this[int index] => _messages[index];
        }
    }

    public static class EventPack
    {
        public static EventPack<TEventArgs> Create<TEventArgs>(EventMessage<TEventArgs> message)
            where TEventArgs : EventArgs =>
            new EventPack<TEventArgs>.SingleEventPack(message);
        
        public static EventPack<TEventArgs> Create<TEventArgs>(IReadOnlyList<EventMessage<TEventArgs>> messages)
            where TEventArgs : EventArgs
        {
            Guard.ThrowIf.Argument.IsNull(messages);
            // A one-item list becomes a SingleEventPack of its first element. Lists of zero, two
            // or more items keep the list, so an empty list gives an empty MultipleEventPack.
            return messages.Count == 1
                ? new EventPack<TEventArgs>.SingleEventPack(messages[0])
                : new EventPack<TEventArgs>.MultipleEventPack(messages);
        }

    }
}
