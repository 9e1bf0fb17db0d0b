/*
 * Routes merge operations to a merge controller, passing the same merge write access with every
 * call. A merge begins with StartMerge for a commit. Later calls use the MergeSessionId of that
 * merge to fetch unresolved conflicts, resolve conflicts or undo resolutions, roll back, or
 * finish. The struct stores only the two references and no session state. Its parameterless
 * Rollback and Cleanup act on the repository access inside the merge write access.
 */
using Eldeza.Collaboration.Merge.Data;
using Eldeza.Collaboration.VCS;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Merge;
using Eldeza.ModelsRepository.Objects;

using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Connection
{
    public readonly struct MergeConnection : IRepositoryRollbackAccess, IRepositoryCleanupAccess
    {
        private readonly IMergeRepositoryWriteAccess _repositoryAccess;
        private readonly IMergeController _mergeController;

        public MergeConnection(IMergeRepositoryWriteAccess repositoryAccess, IMergeController mergeController)
        {
            ThrowIf.Argument.IsNull(repositoryAccess, nameof(repositoryAccess));
            ThrowIf.Argument.IsNull(mergeController, nameof(mergeController));

            _repositoryAccess = repositoryAccess;
            _mergeController = mergeController;
        }

        public MergeInitializationResult StartMerge(CommitId commitId)
        {
            ThrowIf.Argument.IsNull(commitId, nameof(commitId));

            return _mergeController.StartMerge(commitId, _repositoryAccess);
        }

        public bool TryGetUnresolvedConflicts(MergeSessionId sessionId, out MergeConflictsOfSameCategory conflicts)
        {
            return _mergeController.TryGetUnresolvedConflicts(sessionId, _repositoryAccess, out conflicts);
        }

        public void ResolveConflict(MergeSessionId sessionId, MergeConflictId conflictId, IMergeConflictResolutionData resolutionData)
        {
            ThrowIf.Argument.IsNull(resolutionData, nameof(resolutionData));

            _mergeController.ResolveConflict(sessionId, conflictId, resolutionData, _repositoryAccess);
        }

        public void UndoResolutionsInCurrentConflictsPack(MergeSessionId sessionId, int count)
        {
            _mergeController.UndoResolutionsInCurrentConflictsPack(sessionId, count, _repositoryAccess);
        }

        public bool TryFinishMerge(MergeSessionId sessionId)
        {
            return _mergeController.TryFinishMerge(sessionId, _repositoryAccess);
        }

        /// <summary>
        /// Rolls back the given merge session through the controller. The parameterless Rollback
        /// instead rolls back the repository access directly, without a session.
        /// </summary>
        public void Rollback(MergeSessionId sessionId)
        {
            _mergeController.Rollback(sessionId, _repositoryAccess);
        }

        public void RollbackTo(MergeSessionId sessionId, ConstantSet<MergeConflictId> conflictsPack)
        {
            // ConstantSet is a struct, so a default instance is rejected through its IsValid flag
            // rather than through a null check.
            ThrowIf.Argument.IsStructNotInitialized(conflictsPack.IsValid, nameof(conflictsPack));

            _mergeController.RollbackTo(sessionId,conflictsPack, _repositoryAccess);
        }

        /// <inheritdoc />
        public void Rollback()
            => _repositoryAccess.RepositoryAccess.Rollback();

        /// <summary>
        /// Like the parameterless Rollback, this bypasses the merge controller and acts on the
        /// repository access held by the merge write access.
        /// </summary>
        public void Cleanup()
            => _repositoryAccess.RepositoryAccess.Cleanup();

    }
}
