using Eldeza.Collaboration.Merge.Data;
using Eldeza.Collaboration.VCS;
using Eldeza.ModelsRepository.Connection;

namespace Eldeza.Collaboration.Merge;

/// <summary>
/// Runs every merge precondition validator over the two commits before a merge starts.
/// </summary>
internal interface IMergePreconditionsAggregateValidator
{
    MergeInitializationNotifications Validate(CommitId localCommit, CommitId otherCommit, IMergeRepositoryWriteAccess repositoryAccess);
}
