/*
 * Sends repository commands and awaits their responses through the event broker.
 * ExecuteCommandAsync registers a TaskCompletionSource under a fresh command id, puts the command
 * on the shared queue and awaits. The server handles it and publishes a CommandResultEventArgs,
 * which OnRaise matches by id to complete that task. The response then becomes a typed result or
 * an exception. The two public SendCommand overloads are fire-and-forget wrappers that report
 * failures as error notifications or through the exception logger instead of to the caller.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Infrastructure.Model.Exceptions;
using Eldeza.Notification;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Common.Guard;
using System.Collections.Concurrent;

namespace Eldeza.RepositoryCommands.Client.Implementation
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentRepositoryCommandsClient
        : IConcurrentRepositoryCommandsClient, IConcurrentEventSubscriber<ICommandResponse, CommandResultEventArgs, IStraightPublishStrategy, IAnyThreadExecutorStrategy>
    {
        private readonly IConcurrentEventPublisher _eventPublisher;
        private readonly IConcurrentRepositoryCommandsGuidGenerator _commandsIdGenerator;
        private readonly IConcurrentExceptionLogger _exceptionLogger;
        private readonly IConcurrentCommandsQueueClientAccess _concurrentCommandsQueue;
        /// <summary>
        /// Pending commands keyed by id; an entry is added before the command is queued and removed
        /// by OnRaise when its response arrives.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, TaskCompletionSource<ICommandResponse>> _activeCommands
            = new();

        public ConcurrentRepositoryCommandsClient(
            IConcurrentEventPublisher eventPublisher, IConcurrentRepositoryCommandsGuidGenerator commandsIdGenerator,
            IConcurrentExceptionLogger exceptionLogger, IConcurrentCommandsQueueClientAccess concurrentCommandsQueue)
        {
            ThrowIf.Argument.IsNull(exceptionLogger);
            ThrowIf.Argument.IsNull(commandsIdGenerator);
            ThrowIf.Argument.IsNull(eventPublisher);
            ThrowIf.Argument.IsNull(concurrentCommandsQueue);

            _eventPublisher = eventPublisher;
            _commandsIdGenerator = commandsIdGenerator;
            _exceptionLogger = exceptionLogger;
            _concurrentCommandsQueue = concurrentCommandsQueue;
        }

        public async Task<ICommandResult<TOutput>> ExecuteCommandAsync<TOutput>(IRepositoryCommand<TOutput> command)
        {
            ThrowIf.Argument.IsNull(command);

            var commandId = _commandsIdGenerator.GenerateCommandId();
            var taskCompletionSource = new TaskCompletionSource<ICommandResponse>();

            // Registration must come before SendCommand, because the response can be published on
            // another thread before this method resumes; a duplicate id aborts the call.
            if (_activeCommands.TryAdd(commandId, taskCompletionSource) == false)
            {
                throw new InvalidOperationException($"Can't add task to dictionarty with key {commandId}");
            }

            SendCommand(command, commandId);

            var response = (await taskCompletionSource.Task.ConfigureAwait(false));

            if (response.TryGetResult(out var result, out var failException))
            {
                // The result was built by the adapter for this command's type, so the cast expects
                // that adapter's output type to be TOutput.
                return (ICommandResult<TOutput>)result;
            }

            if (failException is CommandNotSupportedException)
            {
                // A new CommandNotSupportedException is thrown for this command rather than
                // rethrowing the one carried in the response.
                throw new CommandNotSupportedException(command);
            }

            // Any other handler failure reaches the caller wrapped, with the original exception
            // and its stack trace kept as the inner exception.
            throw new AggregateException(failException);
        }

        /// <summary>
        /// Fire-and-forget: a result with no output, as when the handler's TryHandle returned
        /// false, raises an error notification naming the command.
        /// </summary>
        public async void SendCommand<TOutput>(IRepositoryCommand<TOutput> command)
        {
            ThrowIf.Argument.IsNull(command);

            try
            {
                var result = await ExecuteCommandAsync(command).ConfigureAwait(false);

                if (result.TryGetOutput(out _) == false)
                {
                    PrintError(Resources.Strings.CommandNotExecuted(command.Name));
                }
            }
            catch (Exception exception)
            {
                OnCommandException(command, exception);
            }
        }

        public async void SendCommand<TOutput>(IRepositoryCommand<IFallibleCommandOutput<TOutput>> command)
        {
            ThrowIf.Argument.IsNull(command);

            try
            {
                var result = await ExecuteCommandAsync(command).ConfigureAwait(false);

                if (result.TryGetOutput(out var methodOutput) == false)
                {
                    PrintError(Resources.Strings.CommandNotExecuted(command.Name));

                    return;
                }

                // Output exists but may still carry errors; each one becomes its own error
                // notification, and the data itself is discarded.
                methodOutput.TryGetData(out _, out var errors);

                foreach (var error in errors)
                {
                    PrintError(error);
                }
            }
            catch (Exception exception)
            {
                OnCommandException(command, exception);
            }
        }

        private void PrintError(string error)
        {
            _eventPublisher.PublishNotification(error, NotificationLevel.Error);
        }

        /// <summary>
        /// Wraps the exception with the command's full type name, so the log shows which command
        /// failed.
        /// </summary>
        private void OnCommandException<TOutput>(IRepositoryCommand<TOutput> command, Exception exception)
        {
            _exceptionLogger.Post(new AggregateException($"{command.GetType().FullName} executed with exception", exception), null);
        }

        private void SendCommand(IRepositoryCommand command, Guid commandId)
        {
            var sendCommandArgs = new SendCommandEventArgs(command, commandId);

            _concurrentCommandsQueue.AddMessage(sendCommandArgs);
        }

        public Task OnRaise(EventPack<CommandResultEventArgs> pack)
        {
            ThrowIf.Argument.IsNull(pack);

            foreach (var eventMessage in pack)
            {
                var commandId = eventMessage.EventArgs.CommandId;

                // TryRemove completes each pending task at most once and skips ids that are not
                // pending.
                if (_activeCommands.TryRemove(commandId, out var commandResultSource))
                {
                    // With default TaskCompletionSource options, the awaiting ExecuteCommandAsync
                    // continuation may run inline on this thread.
                    commandResultSource.SetResult(eventMessage.EventArgs.Response);
                }
            }

            return Task.CompletedTask;
        }
    }
}
