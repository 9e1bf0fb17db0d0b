using Eldeza.RepositoryCommands.Base;

namespace Eldeza.RepositoryCommands.Client.Implementation;

/// <summary>
/// A typed command handler behind the untyped dispatch of the commands handler.
/// </summary>
internal interface IRepositoryCommandHandlerAdapter
{
    ICommandResult Handle(IRepositoryCommand command);

    Type CommandType { get; }
}
