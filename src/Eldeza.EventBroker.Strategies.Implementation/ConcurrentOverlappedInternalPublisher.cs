/*
 * Buffers event arguments for one subscriber and hands them over as event packs, either at once or
 * in a batch when Raise is called. Add decides under a lock whether a message must wait: it waits
 * if no subscriber is set yet or if immediate pushing is off. Waiting messages go into a pending
 * list. Otherwise Add counts the push and builds and pushes the pack after leaving the lock.
 * SetSubscriber may be called once and calls Raise, which drains the pending list into one pack.
 * DisposeAsync stops further adds and raises and waits for the push counter to reach zero.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Eldeza.EventBroker.Diagnostics;
using Eldeza.Infrastructure.Model.Exceptions;
using Prisarix;

namespace Eldeza.EventBroker.Strategies.Implementation
{
    internal sealed class ConcurrentOverlappedInternalPublisher<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy> :
        IConcurrentOverlappedInternalPublisher,
        IConcurrentInternalPublisher<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>
        where TEventArgs : EventArgs
        where TPublishStrategy : class, IPublishStrategy
        where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
    {
        /// <summary>
        /// Guards _deferredMessages, _disposing and the counter increment, so a push either starts
        /// before DisposeAsync marks disposal and is counted, or is dropped.
        /// </summary>
        private readonly object _syncRoot = new object();

        private readonly IConcurrentExceptionLogger _logger;
        private readonly IConcurrentRaiseExecutorStrategy _executorStrategy;
        private readonly bool _pushMessagesImmediately;
        /// <summary>
        /// Incremented under the lock once per pack about to be pushed and handed to
        /// PushMessagesAsync along with the pack; DisposeAsync returns the task that waits for it
        /// to reach zero.
        /// </summary>
        private readonly InterlockedCounter _pushingMessagesCounter = new InterlockedCounter();

        /// <summary>
        /// Stays null until the first message has to wait; Raise empties it but keeps the list for
        /// reuse.
        /// </summary>
        private List<EventMessage<TEventArgs>>? _deferredMessages;
        private bool _disposing;
        private IConcurrentEventSubscriber<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>? _subscriber;

        internal ConcurrentOverlappedInternalPublisher(
            IConcurrentExceptionLogger logger,
            IConcurrentRaiseExecutorStrategy executorStrategy,
            bool pushMessagesImmediately = true)
        {
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            Guard.ThrowIf.Argument.IsNull(executorStrategy, nameof(executorStrategy));

            _logger = logger;
            _executorStrategy = executorStrategy;
            _pushMessagesImmediately = pushMessagesImmediately;
        }

        public void SetSubscriber(IConcurrentEventSubscriber<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy> subscriber)
        {
            Guard.ThrowIf.Argument.IsNull(subscriber, nameof(subscriber));
            // A second call throws, even with the same instance.
            if (_subscriber != null)
            {
                throw new InvalidOperationException("Subscriber already set");
            }

            _subscriber = subscriber;
            // Flushes messages that were deferred while no subscriber was set.
            Raise();
        }

        /// <summary>
        /// True while no subscriber is set, and always when immediate pushing is off; deferred
        /// messages wait for an explicit Raise.
        /// </summary>
        private bool DefferMessage => _subscriber == null || !_pushMessagesImmediately;

        public void Add(IReadOnlyList<EventArgs> argsList)
        {
            Guard.ThrowIf.Argument.IsNull(argsList, nameof(argsList));
            // An empty list returns here, before the lock, so it reports nothing to diagnostics.
            if (argsList.Count == 0)
            {
                return;
            }

            // The message goes in as an argument to static lambdas, so neither lambda captures
            // state.
            Add(
                static (messages, arguments) => messages.AddMessages(arguments),
                static (arguments) => CreateEventPack(arguments),
                argsList,
                argsList.Count);
        }

        public void Add(EventArgs args)
        {
            Guard.ThrowIf.Argument.IsNull(args, nameof(args));

            Add(
                static (messages, arguments) => messages.AddMessage(arguments),
                static (arguments) => CreateEventPack(arguments),
                args,
                1);
        }

        private static EventPack<TEventArgs> CreateEventPack(EventArgs message)
        {
            // A message that is not a TEventArgs throws InvalidCastException at this cast.
            return EventPack.Create(new EventMessage<TEventArgs>((TEventArgs) message));
        }

        private static EventPack<TEventArgs> CreateEventPack(IReadOnlyList<EventArgs> messages)
        {
            var list = new List<EventMessage<TEventArgs>>(messages.Count);
            list.AddMessages(messages);
            return EventPack.Create(list);
        }

        private void Add<T>(Action<List<EventMessage<TEventArgs>>, T> accumulateMessages, Func<T, EventPack<TEventArgs>> eventPackCreator, T message, int messagesCount)
        {
            lock (_syncRoot)
            {
                if (_disposing)
                {
                    return;
                }

                // Reported for deferred and immediate messages alike, but not once disposal has
                // begun.
                EventBrokerDiagnostics.Listener?.OnMessagesQueued(this, messagesCount);

                if (DefferMessage)
                {
                    EnsureDeferredMessagesInitialized();
                    accumulateMessages(_deferredMessages, message);
                    return;
                }

                _pushingMessagesCounter.Increment();
            }

            // The pack is built and pushed outside the lock, so pushing does not block other Add
            // or Raise calls.
            var eventPack = eventPackCreator(message);
            PushMessages(eventPack);
        }

        [MemberNotNull(nameof(_deferredMessages))]
        private void EnsureDeferredMessagesInitialized()
        {
            if (_deferredMessages != null)
            {
                return;
            }

            _deferredMessages = new List<EventMessage<TEventArgs>>();
        }

        public void Raise()
        {
            EventPack<TEventArgs> eventPack;

            lock (_syncRoot)
            {
                if (_disposing)
                {
                    return;
                }

                if (_subscriber == null)
                {
                    return;
                }

                // With nothing deferred, Raise returns without pushing or touching the counter.
                if (!TryMoveEventPackFromDeferredMessages(out eventPack))
                {
                    return;
                }

                _pushingMessagesCounter.Increment();
            }

            PushMessages(eventPack);
        }

        private void PushMessages(EventPack<TEventArgs> eventPack)
        {
            Guard.ThrowIf.Field.IsNull(_subscriber, nameof(_subscriber));
            _subscriber.PushMessagesAsync(eventPack, _executorStrategy, _logger, _pushingMessagesCounter, this);
        }

        private bool TryMoveEventPackFromDeferredMessages([MaybeNullWhen(false)] out EventPack<TEventArgs> result)
        {
            result = null;
            if (_deferredMessages == null || _deferredMessages.Count == 0)
            {
                return false;
            }

            // The messages are copied into an array and the list is cleared, so the pack does not
            // share the list that later Adds write to; three deferred messages become one pack of
            // three and leave the list empty.
            result = EventPack.Create(_deferredMessages.ToArray());
            _deferredMessages.Clear();

            return true;
        }

        public ValueTask DisposeAsync()
        {
            lock (_syncRoot)
            {
                if (_disposing)
                {
                    return ValueTask.CompletedTask;
                }

                // From here on Add and Raise return at once, so messages still deferred are not
                // pushed.
                _disposing = true;
            }

            // A repeated call gets an already completed task instead of this wait.
            return _pushingMessagesCounter.WaitForZeroAsync();
        }
    }
}
