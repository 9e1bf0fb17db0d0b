/*
 * Adapts one typed command handler to the untyped adapter interface used by the command
 * dispatcher, and exposes the handled command type as CommandType for lookup. Handle casts the
 * command, asks the handler to run it, and wraps the output in a CommandResult.
 */
using Eldeza.Notification;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client.Implementation.Resources;
using Prisarix.Common.Guard;
using Eldeza.RepositoryCommands.Handlers.Base;

namespace Eldeza.RepositoryCommands.Client.Implementation
{
    internal sealed class RepositoryCommandHandlerAdapter<TOutput, TCommand> : IRepositoryCommandHandlerAdapter
        where TCommand : IRepositoryCommand<TOutput>
    {
        private readonly IConcurrentRepositoryCommandHandler<TOutput, TCommand> _commandHandler;
        private readonly IConcurrentEventPublisher _eventPublisher;

        public RepositoryCommandHandlerAdapter(IConcurrentRepositoryCommandHandler<TOutput, TCommand> commandHandler, IConcurrentEventPublisher eventPublisher)
        {
            ThrowIf.Argument.IsNull(commandHandler);
            ThrowIf.Argument.IsNull(eventPublisher);

            _commandHandler = commandHandler;
            _eventPublisher = eventPublisher;
        }

        public ICommandResult Handle(IRepositoryCommand command)
        {
            ThrowIf.Argument.IsNull(command);

            try
            {
                // The cast holds because the dispatcher picks this adapter only for commands whose
                // type equals TCommand.
                if (_commandHandler.TryHandle((TCommand)command, out var commandResult))
                {
                    return new CommandResult<TOutput>(commandResult);
                }
            }
            catch (ValueCannotBeSetException exception)
            {
                // This exception becomes an error notification and the command counts as not
                // executed; other exceptions propagate to the caller.
                _eventPublisher.PublishNotification(Strings.CommandWasCanceledForTheReason(command.Name, exception.Message), NotificationLevel.Error);
            }

            return new CommandResult<TOutput>();
        }

        public Type CommandType => typeof(TCommand);
    }
}
