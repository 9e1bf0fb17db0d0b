using Eldeza.RepositoryCommands.Base;

namespace Eldeza.RepositoryCommands.Client.Implementation;

/// <summary>
/// Runs a command on the handler registered for its type, answering with a response either way.
/// </summary>
internal interface IConcurrentCommandsHandler
{
    ICommandResponse Handle(IRepositoryCommand command);
}
