/*
 * Handles RollbackMergeCommand by rolling back the command's session inside a merge transaction on
 * the concurrent repository, and returns whether that transaction reported success.
 */
namespace Eldeza.RepositoryCommands.VCS.Handlers.Merge;

using Base;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository;
using Eldeza.RepositoryCommands.Handlers.Base;
using VCS.Merge;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentRollbackMergeCommandHandler : IConcurrentRepositoryCommandHandler<EmptyOutput,
    RollbackMergeCommand>
{
    private readonly IConcurrentRepository _repository;

    public ConcurrentRollbackMergeCommandHandler(IConcurrentRepository repository)
    {
        Guard.ThrowIf.Argument.IsNull(repository);
        
        _repository = repository;
    }
    
    public bool TryHandle(RollbackMergeCommand input, out EmptyOutput output)
    {
        Guard.ThrowIf.Argument.IsNull(input);

        // The out value carries no data, but C# requires it to be assigned before the method
        // returns.
        output = default;

        return _repository.TryExecuteMergeTransaction(mergeConnection => { mergeConnection.Rollback(input.SessionId); });
    }
}
