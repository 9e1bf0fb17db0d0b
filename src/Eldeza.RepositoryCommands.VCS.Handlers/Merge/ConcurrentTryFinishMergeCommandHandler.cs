/*
 * Attempts to finish the command's merge session inside a merge transaction on the concurrent
 * repository. The transaction's outcome becomes the return value and the outcome of the finish
 * attempt becomes output.
 */
namespace Eldeza.RepositoryCommands.VCS.Handlers.Merge;

using Base;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository;
using Eldeza.RepositoryCommands.Handlers.Base;
using VCS.Merge;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentTryFinishMergeCommandHandler : IConcurrentRepositoryCommandHandler<bool,
    TryFinishMergeCommand>
{
    private readonly IConcurrentRepository _repository;

    public ConcurrentTryFinishMergeCommandHandler(IConcurrentRepository repository)
    {
        Guard.ThrowIf.Argument.IsNull(repository);

        _repository = repository;
    }
    
    public bool TryHandle(TryFinishMergeCommand input, out bool output)
    {
        Guard.ThrowIf.Argument.IsNull(input);
        
        // Output stays false unless the lambda runs and TryFinishMerge returns true; for example,
        // a succeeded transaction with an unfinished merge returns true with output false.
        var result = false;
        var succeeded = _repository.TryExecuteMergeTransaction(mergeConnection =>
        {
            result = mergeConnection.TryFinishMerge(input.SessionId);
        });

        output = result;

        return succeeded;
    }
}
