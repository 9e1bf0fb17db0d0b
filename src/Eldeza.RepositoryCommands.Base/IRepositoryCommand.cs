namespace Eldeza.RepositoryCommands.Base;

/// <summary>
/// A command sent to the models repository, whatever its output; the command bus queues and
/// dispatches commands by this type.
/// </summary>
public interface IRepositoryCommand
{
    /// <summary>
    /// The command's name, shown to the user when it fails or is canceled.
    /// </summary>
    string Name { get; }
}
