using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.VCS.Resources;
using Prisarix.Common.Guard;

namespace Eldeza.RepositoryCommands.VCS;

/// <summary>
/// Amends the current commit with the local changes, under the given message.
/// </summary>
public sealed class AmendCommitCommand : IRepositoryCommand<EmptyOutput>
{
    public AmendCommitCommand(string commitMessage)
    {
        ThrowIf.Argument.IsNull(commitMessage);

        CommitMessage = commitMessage;
    }

    public string CommitMessage { get; }

    public string Name => Strings.AmendCommitCommand;
}
