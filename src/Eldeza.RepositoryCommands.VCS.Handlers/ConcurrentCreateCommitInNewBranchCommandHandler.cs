/*
 * Creates a commit with the given message on a new branch named by NewBranchName, inside a single
 * VCS write transaction. The transaction uses the Commit description, the same label as an
 * ordinary commit.
 */
using Eldeza.ModelsRepository;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.Core.Container.Attributes;
using Prisarix.Common.Guard;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container;

namespace Eldeza.RepositoryCommands.VCS.Handlers
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentCreateCommitInNewBranchCommandHandler : 
        IConcurrentRepositoryCommandHandler<EmptyOutput, CreateCommitInNewBranchCommand>
    {
        private readonly IConcurrentRepository _repository;

        public ConcurrentCreateCommitInNewBranchCommandHandler(IConcurrentRepository repository)
        {
            ThrowIf.Argument.IsNull(repository);
            _repository = repository;
        }

        /// <summary>
        /// The message and branch name reach the connection in one call, so both happen in the same
        /// transaction. If input is null, ThrowIf stops the method before output is assigned or the
        /// repository is used.
        /// </summary>
        public bool TryHandle(CreateCommitInNewBranchCommand input, out EmptyOutput output)
        {
            ThrowIf.Argument.IsNull(input);
            output = default;
            return _repository.TryExecuteVCSWriteTransaction(
                            vcsWriteConnection => vcsWriteConnection.CreateCommitInNewBranch(input.CommitMessage, input.NewBranchName),
                            ModelsRepository.DataProvider.TransactionDescriptions.TransactionDescription.Commit);
        }
    }
}
