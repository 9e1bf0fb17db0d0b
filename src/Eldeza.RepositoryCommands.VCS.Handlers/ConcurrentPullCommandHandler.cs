/*
 * Pulls from the remote inside a VCS write transaction and reports the outcome as a
 * VcsCommandResult. As a subclass of ConcurrentVcsCommandHandlerBase, it receives input that has
 * already been null-checked, and the base class turns server API and branch-name exceptions into
 * failed results.
 */
using System.Threading;
using Eldeza.Collaboration.VCS;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.DataProvider.Exceptions;
using Eldeza.RepositoryCommands.VCS.Handlers.Resources;
using Eldeza.Core.Container.Attributes;
using Prisarix.Common.Guard;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container;

namespace Eldeza.RepositoryCommands.VCS.Handlers
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentPullCommandHandler :
        ConcurrentVcsCommandHandlerBase<PullCommand>
    {
        private readonly IConcurrentRepository _repository;

        public ConcurrentPullCommandHandler(IConcurrentRepository repository)
        {
            ThrowIf.Argument.IsNull(repository);
            _repository = repository;
        }

        /// <summary>
        /// The pull runs with CancellationToken.None, so it cannot be cancelled from here. The
        /// output is built as a success with an empty message whatever the boolean is; that boolean
        /// alone carries the transaction outcome.
        /// </summary>
        protected override bool TryHandleInternal(PullCommand input, out VcsCommandResult output)
        {
            try
            {
                bool result = _repository.TryExecuteVCSWriteTransaction(
                    connection => connection.Pull(CancellationToken.None),
                    ModelsRepository.DataProvider.TransactionDescriptions.TransactionDescription.Default);

                output = new VcsCommandResult(true, string.Empty);
                return result;
            }
            catch (IncompatibleTypeDefinitionSchemaException)
            {
                output = new VcsCommandResult(
                    false,
                    Strings.IncompatibleRepositoryVersion);

                return true;
            }
        }
    }
}
