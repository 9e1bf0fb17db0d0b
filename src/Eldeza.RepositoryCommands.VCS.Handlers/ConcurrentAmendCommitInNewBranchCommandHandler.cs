/*
 * Amends the current commit and moves it to a newly named branch. The command's message and
 * NewBranchName are passed together to the write connection inside one VCS write transaction on
 * the project-scoped repository.
 */
using Eldeza.ModelsRepository;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.Core.Container.Attributes;
using Prisarix.Common.Guard;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.RepositoryCommands.VCS.Handlers
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    public sealed class ConcurrentAmendCommitInNewBranchCommandHandler : 
        IConcurrentRepositoryCommandHandler<EmptyOutput, AmendCommitInNewBranchCommand>
    {
        private readonly IConcurrentRepository _repository;

        public ConcurrentAmendCommitInNewBranchCommandHandler(IConcurrentRepository repository)
        {
            ThrowIf.Argument.IsNull(repository);
            _repository = repository;
        }

        public bool TryHandle(AmendCommitInNewBranchCommand input, out EmptyOutput output)
        {
            ThrowIf.Argument.IsNull(input);
            output = default;
            // This uses the same CommitAmendment description as a plain amend; only the connection
            // call differs. A null input has already thrown above, so output stays unassigned in
            // that case, and the boolean comes directly from the transaction.
            return _repository.TryExecuteVCSWriteTransaction(
                            vcsWriteConnection => vcsWriteConnection.AmendCurrentCommitInNewBranch(input.CommitMessage, input.NewBranchName),
                            ModelsRepository.DataProvider.TransactionDescriptions.TransactionDescription.CommitAmendment);
        }
    }
}
