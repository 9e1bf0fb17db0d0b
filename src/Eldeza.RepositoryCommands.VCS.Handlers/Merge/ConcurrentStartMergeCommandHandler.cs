/*
 * Starts a merge for the command's commit inside a merge transaction on the concurrent repository.
 * It returns the transaction's success together with the MergeInitializationResult that the merge
 * connection produced.
 */
namespace Eldeza.RepositoryCommands.VCS.Handlers.Merge;

using Base;
using Eldeza.Collaboration.Merge.Data;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository;
using Eldeza.RepositoryCommands.Handlers.Base;
using VCS.Merge;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class
    ConcurrentStartMergeCommandHandler : IConcurrentRepositoryCommandHandler<MergeInitializationResult,
        StartMergeCommand>
{
    private readonly IConcurrentRepository _repository;

    public ConcurrentStartMergeCommandHandler(IConcurrentRepository repository)
    {
        Guard.ThrowIf.Argument.IsNull(repository);

        _repository = repository;
    }

    public bool TryHandle(StartMergeCommand input, out MergeInitializationResult output)
    {
        Guard.ThrowIf.Argument.IsNull(input);

        // The lambda writes into this captured local; if the lambda never runs, output remains
        // default(MergeInitializationResult).
        var result = default(MergeInitializationResult);
        var succeeded = _repository.TryExecuteMergeTransaction(mergeConnection =>
        {
            result = mergeConnection.StartMerge(input.CommitId);
        });
        // Output is whatever the lambda last assigned, regardless of the transaction's bool.
        output = result;
        return succeeded;
    }
}
