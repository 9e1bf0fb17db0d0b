using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.VCS.Resources;

namespace Eldeza.RepositoryCommands.VCS;

/// <summary>
/// Sends every local commit to the server.
/// </summary>
public sealed class PushAllCommand : IRepositoryCommand<VcsCommandResult>
{
    public string Name => Strings.PushAllCommand;
}
