using Eldeza.Collaboration.VCS;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.VCS.Resources;
using Prisarix.Common.Guard;

namespace Eldeza.RepositoryCommands.VCS;

/// <summary>
/// Sends the local commits up to the given one to the server.
/// </summary>
public sealed class PushSelectedCommitCommand : IRepositoryCommand<VcsCommandResult>
{
    public PushSelectedCommitCommand(CommitId commitId)
    {
        ThrowIf.Argument.IsNull(commitId);

        CommitId = commitId;
    }

    public CommitId CommitId { get; }

    public string Name => Strings.PushSelectedCommitCommand;
}
