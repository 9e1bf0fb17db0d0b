/*
 * Applies the resolution data to one conflict of a merge session within a merge transaction on the
 * concurrent repository. Nothing is produced except whether the transaction committed.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.RepositoryCommands.VCS.Merge;

namespace Eldeza.RepositoryCommands.VCS.Handlers.Merge;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentResolveMergeConflictCommandHandler : IConcurrentRepositoryCommandHandler<EmptyOutput, ResolveMergeConflictCommand>, IConcurrentRepositoryCommandHandler
{
	public ConcurrentResolveMergeConflictCommandHandler(IConcurrentRepository repository)
	{
		Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));

		_repository = repository;
	}

	public bool TryHandle(ResolveMergeConflictCommand input, out EmptyOutput output)
	{
		Guard.ThrowIf.Argument.IsNull(input, nameof(input));

		var committed = _repository.TryExecuteMergeTransaction(mergeConnection =>
		{
			// The session id and the conflict id together identify which conflict the resolution
			// data is applied to.
			mergeConnection.ResolveConflict(input.SessionId, input.ConflictId, input.ResolutionData);
		});

		// EmptyOutput carries no data, so the default value is returned whether or not the
		// transaction committed.
		output = default;

		return committed;
	}

	private readonly IConcurrentRepository _repository;
}
