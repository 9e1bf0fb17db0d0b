/*
 * Undoes resolutions in the current conflicts pack for the command's session, passing the
 * command's Count, inside a merge transaction on the concurrent repository, and returns the
 * transaction's bool.
 */
namespace Eldeza.RepositoryCommands.VCS.Handlers.Merge;

using Base;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository;
using Eldeza.RepositoryCommands.Handlers.Base;
using VCS.Merge;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class
    ConcurrentUndoResolutionsInCurrentConflictsPackCommandHandler : IConcurrentRepositoryCommandHandler<EmptyOutput,
        UndoResolutionsInCurrentConflictsPackCommand>
{
    private readonly IConcurrentRepository _repository;

    public ConcurrentUndoResolutionsInCurrentConflictsPackCommandHandler(IConcurrentRepository repository)
    {
        Guard.ThrowIf.Argument.IsNull(repository);

        _repository = repository;
    }

    public bool TryHandle(UndoResolutionsInCurrentConflictsPackCommand input, out EmptyOutput output)
    {
        // The input is checked before the lambda is built, because the lambda reads SessionId and
        // Count from it.
        Guard.ThrowIf.Argument.IsNull(input);
        
        // Output carries no data and is set up front, so the one return path has it assigned.
        output = default;

        return _repository.TryExecuteMergeTransaction(mergeConnection =>
        {
            mergeConnection.UndoResolutionsInCurrentConflictsPack(input.SessionId, input.Count);
        });
    }
}
