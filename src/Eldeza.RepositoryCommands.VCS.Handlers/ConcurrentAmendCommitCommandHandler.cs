/*
 * Amends the current commit with the command's message inside a VCS write transaction on the
 * concurrent repository. One instance is kept per project lifetime scope.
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
    public sealed class ConcurrentAmendCommitCommandHandler :
        IConcurrentRepositoryCommandHandler<EmptyOutput, AmendCommitCommand>
    {
        private readonly IConcurrentRepository _repository;

        public ConcurrentAmendCommitCommandHandler(IConcurrentRepository repository)
        {
            ThrowIf.Argument.IsNull(repository);
            _repository = repository;
        }

        /// <summary>
        /// The output carries no data, so it is set to default before the transaction starts. The
        /// returned boolean comes directly from TryExecuteVCSWriteTransaction, and the transaction
        /// is labelled CommitAmendment.
        /// </summary>
        public bool TryHandle(AmendCommitCommand input, out EmptyOutput output)
        {
            // A null command throws here, before the repository is touched.
            ThrowIf.Argument.IsNull(input);
            output = default;
            return _repository.TryExecuteVCSWriteTransaction(
                vcsWriteConnection => vcsWriteConnection.AmendCurrentCommit(input.CommitMessage),
                ModelsRepository.DataProvider.TransactionDescriptions.TransactionDescription.CommitAmendment);
        }
    }
}
