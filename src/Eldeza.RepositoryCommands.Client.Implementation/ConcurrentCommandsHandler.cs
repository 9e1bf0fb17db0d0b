/*
 * Routes each repository command to the adapter built for its exact runtime type and turns every
 * outcome into an ICommandResponse. The constructor builds the adapters once, one per injected
 * handler, and keys them by each adapter's CommandType. After the null check, Handle reports
 * unsupported commands and adapter exceptions as failure responses rather than throwing.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.Utils;
using Prisarix.Common.Guard;

namespace Eldeza.RepositoryCommands.Client.Implementation;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentCommandsHandler : IConcurrentCommandsHandler
{
    private readonly IReadOnlyDictionary<Type, IRepositoryCommandHandlerAdapter> _commandsHandlerAdapters;

    public ConcurrentCommandsHandler(IConcurrentEventPublisher eventPublisher, IReadOnlyList<IConcurrentRepositoryCommandHandler> commandHandlers)
    {
        ThrowIf.Argument.IsNull(eventPublisher);
        ThrowIf.Argument.IsNull(commandHandlers);

        _commandsHandlerAdapters = commandHandlers.Select(handler => handler
            .BuildAdaptersWithSameGenericArgumentsAsObjectGenericInterface<IConcurrentRepositoryCommandHandler, IRepositoryCommandHandlerAdapter>(
                typeof(IConcurrentRepositoryCommandHandler<,>),
                typeof(RepositoryCommandHandlerAdapter<,>),
                handler, eventPublisher)
            .Single())
            .ToDictionary(commandExecutor =>
            {
                ThrowIf.Variable.IsNull(commandExecutor);

                return commandExecutor.CommandType;
            });

        _commandsHandlerAdapters.ThrowIfNotSealedTypesHandled();
    }

    public ICommandResponse Handle(IRepositoryCommand command)
    {
        ThrowIf.Argument.IsNull(command);

        var commandType = command.GetType();

        // Lookup uses the exact type, so a command whose type derives from a handled type but is
        // not itself registered gets CommandNotSupportedException.
        if (_commandsHandlerAdapters.TryGetValue(commandType, out var adapter) == false)
        {
            return new CommandResponse(new CommandNotSupportedException(command));
        }

        try
        {
            var result = adapter.Handle(command);

            return new CommandResponse(result);
        }
        catch (Exception exception)
        {
            return new CommandResponse(exception);
        }
    }
}
