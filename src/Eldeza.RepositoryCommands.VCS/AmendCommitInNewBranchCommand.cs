using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.VCS.Resources;
using Prisarix.Common.Guard;

namespace Eldeza.RepositoryCommands.VCS;

/// <summary>
/// Amends the current commit with the local changes into a new branch of the given name.
/// </summary>
public sealed class AmendCommitInNewBranchCommand : IRepositoryCommand<EmptyOutput>
{
    public AmendCommitInNewBranchCommand(string commitMessage, string newBranchName)
    {
        ThrowIf.Argument.IsNull(commitMessage);
        ThrowIf.Argument.IsNull(newBranchName);

        CommitMessage = commitMessage;
        NewBranchName = newBranchName;
    }

    public string CommitMessage { get; }

    public string NewBranchName { get; }

    public string Name => Strings.AmendCommitInNewBranchCommand;
}
