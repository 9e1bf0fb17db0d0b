/*
 * Runs a merge of one commit in a single step inside a merge transaction. The merge is started for
 * the commit and then finished immediately, with no step for resolving conflicts. The captured
 * flag becomes the output, and the return value is the transaction's commit status.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.RepositoryCommands.VCS.Merge;

namespace Eldeza.RepositoryCommands.VCS.Handlers.Merge;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentOldMergeCommandHandler : IConcurrentRepositoryCommandHandler<bool, OldMergeCommand>, IConcurrentRepositoryCommandHandler
{
	public ConcurrentOldMergeCommandHandler(IConcurrentRepository repository)
	{
		Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));

		_repository = repository;
	}

	public bool TryHandle(OldMergeCommand input, out bool output)
	{
		Guard.ThrowIf.Argument.IsNull(input, nameof(input));

		// Output stays false unless StartMerge succeeds and TryFinishMerge also returns true.
		var merged = false;

		var committed = _repository.TryExecuteMergeTransaction(mergeConnection =>
		{
			var mergeInitializationResult = mergeConnection.StartMerge(input.CommitId);
			if (mergeInitializationResult.IsFailed)
			{
				// This return leaves only the lambda. The transaction call still completes, and
				// output remains false.
				return;
			}

			merged = mergeConnection.TryFinishMerge(mergeInitializationResult.SessionId);

			// The guard message states that this path expects a merge to finish without any
			// conflict resolution.
			Guard.ThrowIf.Invariant.Failed(merged, "Old merge must be finished without conflicts resolution. Disable all detectors.");
		});

		output = merged;


		// Commit status and merge outcome are reported separately: the bool returned is the
		// transaction result, and the out value is the merge result.
		return committed;
	}

	private readonly IConcurrentRepository _repository;
}
