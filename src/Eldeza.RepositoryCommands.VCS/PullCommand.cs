using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.VCS.Resources;

namespace Eldeza.RepositoryCommands.VCS;

/// <summary>
/// Takes the server's commits into the project.
/// </summary>
public sealed class PullCommand : IRepositoryCommand<VcsCommandResult>
{
    public string Name => Strings.PullCommand;
}
