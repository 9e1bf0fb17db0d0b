/*
 * Names the commit to start a merge session with; the handler answers a MergeInitializationResult
 * rather than EmptyOutput, so callers get more than success or failure.
 */
using Eldeza.Collaboration.Merge.Data;
using Eldeza.Collaboration.VCS;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.VCS.Resources;
using Prisarix.Common.Guard;

namespace Eldeza.RepositoryCommands.VCS.Merge;

/// <summary>
/// Starts a merge session with the given commit.
/// </summary>
public sealed class StartMergeCommand : IRepositoryCommand<MergeInitializationResult>
{
    public StartMergeCommand(CommitId commitId)
    {
        // A null commit id throws at construction.
        ThrowIf.Argument.IsNull(commitId);

        CommitId = commitId;
    }

    public CommitId CommitId { get; }

    public string Name => Strings.StartMergeCommand;
}
