/*
 * A locked FIFO queue between the command client, which adds messages, and the server, which takes
 * them. Each add publishes a MessageAddedEventArgs under IConcurrentCommandsQueueServerAccess, the
 * key the server subscribes to. The server can drain everything at once with GetMessages or one
 * item at a time with TryGetMessage.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Prisarix.Common.Guard;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.RepositoryCommands.Client.Implementation
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentCommandsQueue : IConcurrentCommandsQueueClientAccess, IConcurrentCommandsQueueServerAccess
    {
        private readonly IConcurrentEventPublisher _eventPublisher;
        private readonly Queue<SendCommandEventArgs> _messages = new Queue<SendCommandEventArgs>();
        private readonly object _syncRoot = new object();

        public ConcurrentCommandsQueue(IConcurrentEventPublisher eventPublisher)
        {
            ThrowIf.Argument.IsNull(eventPublisher);

            _eventPublisher = eventPublisher;
        }

        public void AddMessage(SendCommandEventArgs message)
        {
            ThrowIf.Argument.IsNull(message);

            lock (_syncRoot)
            {
                // The message is enqueued before the notice is published, both under the lock, so
                // any subscriber reacting to the notice finds the message already queued.
                _messages.Enqueue(message);

                _eventPublisher.Publish(
                    typeof(IConcurrentCommandsQueueServerAccess),
                    new MessageAddedEventArgs());
            }
        }

        public IEnumerable<SendCommandEventArgs> GetMessages()
        {
            lock (_syncRoot)
            {
                // Copying and clearing in one locked step means each message is returned by only
                // one drain; an empty queue yields an empty array.
                var messages = _messages.ToArray();
                _messages.Clear();

                return messages;
            }
        }

        public bool TryGetMessage([MaybeNullWhen(false)] out SendCommandEventArgs sendCommandEvent)
        {
            lock (_syncRoot)
            {
                if (_messages.Count > 0)
                {
                    sendCommandEvent = _messages.Dequeue();

                    return true;
                }
            }

            sendCommandEvent = null;

            return false;
        }
    }
}
