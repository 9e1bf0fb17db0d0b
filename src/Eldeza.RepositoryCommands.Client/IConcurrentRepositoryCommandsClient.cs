using Eldeza.RepositoryCommands.Base;

namespace Eldeza.RepositoryCommands.Client;

/// <summary>
/// Sends repository commands to their handlers through the project's command bus.
/// </summary>
public interface IConcurrentRepositoryCommandsClient
{
    /// <summary>
    /// Completes with the handler's result; throws <see cref="CommandNotSupportedException"/> when
    /// no handler takes the command.
    /// </summary>
    Task<ICommandResult<TOutput>> ExecuteCommandAsync<TOutput>(IRepositoryCommand<TOutput> command);

    /// <summary>
    /// Sends the command without waiting; a command that was not executed is shown to the user.
    /// </summary>
    void SendCommand<TOutput>(IRepositoryCommand<TOutput> command);

    /// <summary>
    /// Sends the command without waiting; a command that was not executed and each error the
    /// output reports are shown to the user.
    /// </summary>
    void SendCommand<TOutput>(IRepositoryCommand<IFallibleCommandOutput<TOutput>> command);
}
