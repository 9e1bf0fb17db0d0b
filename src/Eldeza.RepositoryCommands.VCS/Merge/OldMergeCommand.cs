using Eldeza.Collaboration.VCS;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.VCS.Resources;
using Prisarix.Common.Guard;

namespace Eldeza.RepositoryCommands.VCS.Merge;

/// <summary>
/// Merges the given commit in one go, with no conflict resolution.
/// </summary>
public sealed class OldMergeCommand : IRepositoryCommand<bool>
{
    public OldMergeCommand(CommitId commitId)
    {
        ThrowIf.Argument.IsNull(commitId);

        CommitId = commitId;
    }

    public CommitId CommitId { get; }

    public string Name => Strings.OldMergeCommand;
}
