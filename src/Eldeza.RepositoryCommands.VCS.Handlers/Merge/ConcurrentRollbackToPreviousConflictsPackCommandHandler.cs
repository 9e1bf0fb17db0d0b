/*
 * Handles RollbackToPreviousConflictsPackCommand by asking a merge connection, within a
 * transaction on the concurrent repository, to roll the command's session back to the given
 * conflicts pack. The transaction's bool is the method's result.
 */
namespace Eldeza.RepositoryCommands.VCS.Handlers.Merge;

using Base;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository;
using Eldeza.RepositoryCommands.Handlers.Base;
using VCS.Merge;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentRollbackToPreviousConflictsPackCommandHandler : IConcurrentRepositoryCommandHandler<
    EmptyOutput, RollbackToPreviousConflictsPackCommand>
{
    private readonly IConcurrentRepository _repository;

    public ConcurrentRollbackToPreviousConflictsPackCommandHandler(IConcurrentRepository repository)
    {
        Guard.ThrowIf.Argument.IsNull(repository);

        _repository = repository;
    }

    public bool TryHandle(RollbackToPreviousConflictsPackCommand input, out EmptyOutput output)
    {
        Guard.ThrowIf.Argument.IsNull(input);

        // Output is assigned before the transaction, so it is set even when the lambda never runs.
        output = default;

        return _repository.TryExecuteMergeTransaction(mergeConnection =>
        {
            mergeConnection.RollbackTo(input.SessionId, input.ConflictsPack);
        });
    }
}
