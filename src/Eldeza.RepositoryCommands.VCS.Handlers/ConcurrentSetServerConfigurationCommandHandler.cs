/*
 * Passes the configuration carried by the command to the concurrent repository's VCS write
 * transaction under the default transaction description, and reports only that transaction's
 * success flag to the caller.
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
    /// <summary>
    /// One instance per project lifetime scope; replaces the server configuration inside a write
    /// transaction.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentSetServerConfigurationCommandHandler : 
        IConcurrentRepositoryCommandHandler<EmptyOutput, SetServerConfigurationCommand>
    {
        /// <summary>
        /// Set once in the constructor and shared by every call this scoped instance handles.
        /// </summary>
        private readonly IConcurrentRepository _repository;

        public ConcurrentSetServerConfigurationCommandHandler(IConcurrentRepository repository)
        {
            // Rejecting null here means TryHandle never has to check the repository.
            ThrowIf.Argument.IsNull(repository);
            _repository = repository;
        }

        public bool TryHandle(SetServerConfigurationCommand input, out EmptyOutput output)
        {
            // A null command is refused before any transaction starts.
            ThrowIf.Argument.IsNull(input);
            // Set up front because an out parameter must be assigned on every normal return path.
            output = default;

            // Returns the transaction's flag directly; output is always default.
            return _repository.TryExecuteVCSWriteTransaction(
                connection => connection.SetNewConfiguration(input.Configuration),
                ModelsRepository.DataProvider.TransactionDescriptions.TransactionDescription.Default);
        }
    }
}
