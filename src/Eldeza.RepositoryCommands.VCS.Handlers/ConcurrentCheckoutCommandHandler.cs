/*
 * Checks out the commit named by the command's CommitId, running it as a VCS write transaction
 * with the Checkout description on the repository shared within a project lifetime scope.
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
    internal sealed class ConcurrentCheckoutCommandHandler : 
        IConcurrentRepositoryCommandHandler<EmptyOutput, CheckoutCommand>
    {
        private readonly IConcurrentRepository _repository;

        public ConcurrentCheckoutCommandHandler(IConcurrentRepository repository)
        {
            ThrowIf.Argument.IsNull(repository);
            _repository = repository;
        }

        /// <summary>
        /// Null input is rejected before the repository is used. The out value is always default,
        /// and the boolean is returned directly from the transaction call, so any failure is
        /// reported only through that flag or an exception.
        /// </summary>
        public bool TryHandle(CheckoutCommand input, out EmptyOutput output)
        {
            ThrowIf.Argument.IsNull(input);
            output = default;
            return _repository.TryExecuteVCSWriteTransaction(
                vcsWriteConnection => vcsWriteConnection.Checkout(input.CommitId),
                ModelsRepository.DataProvider.TransactionDescriptions.TransactionDescription.Checkout);
        }
    }
}
