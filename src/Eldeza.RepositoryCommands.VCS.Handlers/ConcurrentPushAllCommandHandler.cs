/*
 * Calls PushAll on the write connection inside a VCS write transaction with the Default
 * description. The base class null-checks the input before this runs and converts server API and
 * branch-name exceptions into failed results.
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
    internal sealed class ConcurrentPushAllCommandHandler :
        ConcurrentVcsCommandHandlerBase<PushAllCommand>
    {
        private readonly IConcurrentRepository _repository;

        public ConcurrentPushAllCommandHandler(IConcurrentRepository repository)
        {
            ThrowIf.Argument.IsNull(repository);
            _repository = repository;
        }

        /// <summary>
        /// No command fields are read. The output is always a success with an empty message, and
        /// only the returned boolean reflects the transaction.
        /// </summary>
        protected override bool TryHandleInternal(PushAllCommand input, out VcsCommandResult output)
        {
            var result = _repository.TryExecuteVCSWriteTransaction(
                connection => connection.PushAll(CancellationToken.None),
                ModelsRepository.DataProvider.TransactionDescriptions.TransactionDescription.Default);

            output = new VcsCommandResult(true, string.Empty);
            return result;
        }
    }
}
