/*
 * Implements IMergeController with no state and no work, and inherits its disposal behaviour from
 * Disposable. None of the arguments, including the repository write access, is read or checked, so
 * a null argument fails the same way as a valid one.
 */
using System;
using Eldeza.Collaboration.Merge.Data;
using Eldeza.Collaboration.VCS;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Merge;
using Prisarix.Scaffolding;
using MergeRepositoryWriteAccess = Eldeza.ModelsRepository.Connection.IMergeRepositoryWriteAccess;

namespace Eldeza.Api.Repository.VCS;

/// <summary>
/// Represents a <see cref="IMergeController"/> which throws <see cref="NotImplementedException"/> on all method calls.
/// </summary>
internal sealed class NotImplementedMergeController : Disposable, IMergeController
{
	#region Implementation of IMergeController

	public MergeInitializationResult StartMerge(
		CommitId commitId,
		MergeRepositoryWriteAccess repositoryAccess
	)
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// This method does not follow the usual Try contract of returning false, so a caller expecting
	/// that contract still gets an exception.
	/// </summary>
	public bool TryGetUnresolvedConflicts(
		MergeSessionId sessionId,
		MergeRepositoryWriteAccess repositoryAccess,
		out MergeConflictsOfSameCategory conflicts
	)
	{
		throw new NotImplementedException();
	}

	public void ResolveConflict(
		MergeSessionId sessionId,
		MergeConflictId conflictId,
		IMergeConflictResolutionData resolutionData,
		MergeRepositoryWriteAccess repositoryAccess
	)
	{
		throw new NotImplementedException();
	}

	public void UndoResolutionsInCurrentConflictsPack(
		MergeSessionId sessionId,
		int count,
		MergeRepositoryWriteAccess repositoryAccess
	)
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// Like TryGetUnresolvedConflicts, this method throws instead of returning false, so a failed
	/// merge cannot be told apart from the missing implementation by the return value.
	/// </summary>
	public bool TryFinishMerge(
		MergeSessionId sessionId,
		MergeRepositoryWriteAccess repositoryAccess
	)
	{
		throw new NotImplementedException();
	}

	public void Rollback(
		MergeSessionId sessionId,
		MergeRepositoryWriteAccess repositoryAccess
	)
	{
		throw new NotImplementedException();
	}

	public void RollbackTo(
		MergeSessionId sessionId,
		Prisarix.Collections.WriteProtected.Constant.Set.ConstantSet<Eldeza.Collaboration.Merge.Data.MergeConflictId> conflictsPack,
		MergeRepositoryWriteAccess repositoryAccess
	)
	{
		throw new NotImplementedException();
	}

	#endregion
}
