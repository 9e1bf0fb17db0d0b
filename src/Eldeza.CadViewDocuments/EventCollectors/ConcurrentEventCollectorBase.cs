/*
 * Base for event subscribers that turn each batch of events delivered in an EventPack into one
 * repository command and send it through a concurrent commands client. Subclasses only build the
 * command; OnRaise checks the pack, passes a read-only list of its messages to CreateCommand, and
 * sends the result.
 */
using System;
using System.Threading.Tasks;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.CadViewDocuments.EventCollectors
{
    internal abstract class ConcurrentEventCollectorBase<TEventArgs, TCommand> :
        IConcurrentEventSubscriber<object, TEventArgs, IPublicationOnUiIdleStrategy, IAnyThreadExecutorStrategy>
        where TEventArgs : EventArgs 
        where TCommand : class, IFallibleRepositoryCommand<EmptyOutput>
    {
        private readonly IConcurrentRepositoryCommandsClient _commandsClient;
        
        protected ConcurrentEventCollectorBase(IConcurrentRepositoryCommandsClient commandsClient)
        {
            Guard.ThrowIf.Argument.IsNull(commandsClient);
            _commandsClient = commandsClient;
        }
        
        public Task OnRaise(EventPack<TEventArgs> pack)
        {
            Guard.ThrowIf.Argument.IsNull(pack);
            
            _commandsClient.SendCommand(CreateCommand(pack.ToReadOnly()));
            
            // Not async, so an exception from CreateCommand or SendCommand is thrown to the caller
            // directly, not stored in the returned task.
            return Task.CompletedTask;
        }

        /// <summary>
        /// Gets the whole batch, so one command covers every message in the pack.
        /// </summary>
        protected abstract TCommand CreateCommand(ReadOnlyList<EventMessage<TEventArgs>> messages);
    }
}
