using Eldeza.RepositoryCommands.Base;
using Prisarix.Common.Guard;

namespace Eldeza.RepositoryCommands.Client;

/// <summary>
/// Thrown for a repository command that no handler of the project takes.
/// </summary>
public sealed class CommandNotSupportedException : Exception
{
    public CommandNotSupportedException(IRepositoryCommand command)
        : base($"No handler takes the command {ThrowIf.Argument.IsNull(command).GetType().FullName}")
    {
    }
}
