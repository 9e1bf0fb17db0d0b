/*
 * Immutable record of one merge session: its id, starting commit, the merge commit created for it,
 * and the merged operations.
 */
using Eldeza.Collaboration.Merge.Data;
using Eldeza.Collaboration.Merge.Operations;
using Eldeza.Collaboration.VCS;

namespace Eldeza.Collaboration.Merge;

public readonly record struct MergeSessionConfiguration(
    MergeSessionId Id,
    CommitId LocalCommit,
    CommitId MergeCommit,
    MergedOperations MergedOperations);
