/*
 * Reads the unresolved conflicts of a merge session inside a merge transaction on the concurrent
 * repository. The lambda copies the conflicts into a captured local, which becomes the output once
 * the transaction call returns. The return value reports whether the transaction committed, not
 * whether any conflicts were found.
 */
using Eldeza.Collaboration.Merge.Data;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.RepositoryCommands.VCS.Merge;

namespace Eldeza.RepositoryCommands.VCS.Handlers.Merge;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentGetUnresolvedConflictsCommandHandler : IConcurrentRepositoryCommandHandler<MergeConflictsOfSameCategory, GetUnresolvedConflictsCommand>, IConcurrentRepositoryCommandHandler
{
	public ConcurrentGetUnresolvedConflictsCommandHandler(IConcurrentRepository repository)
	{
		Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));

		_repository = repository;
	}

	public bool TryHandle(GetUnresolvedConflictsCommand input, out MergeConflictsOfSameCategory output)
	{
		// Input is checked before any transaction is opened, so a null command never reaches the
		// repository.
		Guard.ThrowIf.Argument.IsNull(input, nameof(input));

		// The lambda copies its result into this captured local because it has no other way to
		// return a value.
		MergeConflictsOfSameCategory result = default;

		var committed = _repository.TryExecuteMergeTransaction(mergeConnection =>
		{
			// When no conflicts can be fetched for the session, result keeps its default value.
			// The method can then return true with a default output.
			if (mergeConnection.TryGetUnresolvedConflicts(input.SessionId, out var mergeConflictsOfSameCategory))
			{
				result = mergeConflictsOfSameCategory;
			}
		});

		output = result;

		return committed;
	}

	private readonly IConcurrentRepository _repository;
}
