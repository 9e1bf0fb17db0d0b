/*
 * Executes queued commands and publishes their responses. It subscribes to the queue's
 * MessageAddedEventArgs notices, and on each one drains the queue message by message. Each command
 * runs through IConcurrentCommandsHandler, and the response is published as a
 * CommandResultEventArgs under ICommandResponse, the key the client listens on, carrying the
 * original command id. Commands queued before this instance existed are run from the constructor.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Prisarix.Common.Guard;

namespace Eldeza.RepositoryCommands.Client.Implementation;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentRepositoryCommandsServer
    : IConcurrentEventSubscriber<IConcurrentCommandsQueueServerAccess, MessageAddedEventArgs, IStraightPublishStrategy, IAnyThreadExecutorStrategy>
{
    private readonly IConcurrentCommandsHandler _commandsHandler;
    private readonly IConcurrentEventPublisher _eventPublisher;
    private readonly IConcurrentCommandsQueueServerAccess _concurrentCommandsQueue;

    public ConcurrentRepositoryCommandsServer(IConcurrentCommandsHandler commandsHandler, IConcurrentEventPublisher eventPublisher,
        IConcurrentCommandsQueueServerAccess concurrentCommandsQueue)
    {
        ThrowIf.Argument.IsNull(eventPublisher);
        ThrowIf.Argument.IsNull(commandsHandler);
        ThrowIf.Argument.IsNull(concurrentCommandsQueue);

        _commandsHandler = commandsHandler;
        _eventPublisher = eventPublisher;
        _concurrentCommandsQueue = concurrentCommandsQueue;

        // Drains messages queued before this subscriber was created, since no notice will prompt
        // them again.
        ExecuteCommandsQueueMessages();
    }

    public Task OnRaise(EventPack<MessageAddedEventArgs> pack)
    {
        // Handles every message waiting in the queue, so a message whose notice was missed is
        // still run.
        while (_concurrentCommandsQueue.TryGetMessage(out var commandEvent))
        {
            ExecuteCommandEvent(commandEvent);
        }

        return Task.CompletedTask;
    }

    private void ExecuteCommandsQueueMessages()
    {
        foreach (var commandEvent in _concurrentCommandsQueue.GetMessages())
        {
            ExecuteCommandEvent(commandEvent);
        }
    }

    private void ExecuteCommandEvent(SendCommandEventArgs commandEvent)
    {
        // ConcurrentCommandsHandler turns adapter failures into a failure response, so one failing
        // command does not stop the loop in OnRaise.
        var response = _commandsHandler.Handle(commandEvent.Command);

        _eventPublisher.Publish(typeof(ICommandResponse), new CommandResultEventArgs(response, commandEvent.CommandId));
    }
}
