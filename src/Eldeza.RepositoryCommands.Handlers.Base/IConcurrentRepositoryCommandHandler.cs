namespace Eldeza.RepositoryCommands.Handlers.Base;

/// <summary>
/// A repository command handler, whatever command it handles: the command bus takes every one
/// the project lifetime registers and dispatches to it by the command type of its typed interface.
/// </summary>
public interface IConcurrentRepositoryCommandHandler
{
}
