/*
 * Drives a merge session through these steps: StartMerge begins it from a commit, then conflicts
 * are fetched by category and resolved or undone, and the session is finished or rolled back.
 * Every call after the start names the session id and takes the merge repository write access. The
 * controller is disposable.
 */
using System;
using Eldeza.Collaboration.Merge.Data;
using Eldeza.Collaboration.VCS;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.ModelsRepository.Merge;

public interface IMergeController : IDisposable
{
	public MergeInitializationResult StartMerge(
		CommitId commitId, IMergeRepositoryWriteAccess repositoryAccess);

	public bool TryGetUnresolvedConflicts(
		MergeSessionId sessionId, IMergeRepositoryWriteAccess repositoryAccess,
		out MergeConflictsOfSameCategory conflicts);

	public void ResolveConflict(
		MergeSessionId sessionId, MergeConflictId conflictId,
		IMergeConflictResolutionData resolutionData,
		IMergeRepositoryWriteAccess repositoryAccess);

	public void UndoResolutionsInCurrentConflictsPack(MergeSessionId sessionId, int count,
		IMergeRepositoryWriteAccess repositoryAccess);

	public bool TryFinishMerge(MergeSessionId sessionId, IMergeRepositoryWriteAccess repositoryAccess);

	public void Rollback(MergeSessionId sessionId, IMergeRepositoryWriteAccess repositoryAccess);

	/// <summary>
	/// Takes a conflict pack to roll back to, whereas Rollback takes only the session.
	/// </summary>
	public void RollbackTo(MergeSessionId sessionId, ConstantSet<MergeConflictId> conflictsPack,
		IMergeRepositoryWriteAccess repositoryAccess);
}
