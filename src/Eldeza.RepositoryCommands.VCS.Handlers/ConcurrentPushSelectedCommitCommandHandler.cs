/*
 * Pushes up to the commit identified by the command's CommitId by running PushToCommit, without
 * cancellation, inside a VCS write transaction with the Default description. Server and
 * branch-name errors are mapped to failed results by ConcurrentVcsCommandHandlerBase.
 */
using System.Threading;
using Eldeza.ModelsRepository;
using Eldeza.Core.Container.Attributes;
using Prisarix.Common.Guard;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container;

namespace Eldeza.RepositoryCommands.VCS.Handlers
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentPushSelectedCommitCommandHandler :
        ConcurrentVcsCommandHandlerBase<PushSelectedCommitCommand>
    {
        private readonly IConcurrentRepository _repository;

        public ConcurrentPushSelectedCommitCommandHandler(IConcurrentRepository repository)
        {
            ThrowIf.Argument.IsNull(repository);
            _repository = repository;
        }

        /// <summary>
        /// The input is null-checked again even though the base TryHandle already checks it.
        /// pushJustDone holds the transaction's boolean, while output is fixed at success with no
        /// message, so callers must read the return value to learn the transaction outcome.
        /// </summary>
        protected override bool TryHandleInternal(PushSelectedCommitCommand input, out VcsCommandResult output)
        {
            ThrowIf.Argument.IsNull(input);

            bool pushJustDone =
                _repository.TryExecuteVCSWriteTransaction(
                    connection => connection.PushToCommit(input.CommitId, CancellationToken.None),
                                        ModelsRepository.DataProvider.TransactionDescriptions.TransactionDescription.Default);

            output = new VcsCommandResult(true, string.Empty);
            return pushJustDone;
        }
    }
}
