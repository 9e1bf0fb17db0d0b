/*
 * Creates a new commit with the command's message through a VCS write transaction labelled Commit,
 * using the repository instance bound to the current project lifetime scope.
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
    internal sealed class ConcurrentCreateCommitCommandHandler : 
        IConcurrentRepositoryCommandHandler<EmptyOutput, CreateCommitCommand>
    {
        private readonly IConcurrentRepository _repository;

        public ConcurrentCreateCommitCommandHandler(IConcurrentRepository repository)
        {
            ThrowIf.Argument.IsNull(repository);
            _repository = repository;
        }

        /// <summary>
        /// Output is set to default first, so the out parameter is assigned on every path that
        /// returns. Whether the write succeeded is reported only through the returned boolean from
        /// TryExecuteVCSWriteTransaction.
        /// </summary>
        public bool TryHandle(CreateCommitCommand input, out EmptyOutput output)
        {
            ThrowIf.Argument.IsNull(input);
            output = default;
            return _repository.TryExecuteVCSWriteTransaction(
                vcsWriteConnection => vcsWriteConnection.CreateCommit(input.CommitMessage),
                ModelsRepository.DataProvider.TransactionDescriptions.TransactionDescription.Commit);
        }
    }
}
