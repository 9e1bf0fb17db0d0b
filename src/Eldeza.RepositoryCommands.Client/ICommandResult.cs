namespace Eldeza.RepositoryCommands.Client;

/// <summary>
/// What a repository command's handler answered, whatever the command's output type.
/// </summary>
public interface ICommandResult
{
}
