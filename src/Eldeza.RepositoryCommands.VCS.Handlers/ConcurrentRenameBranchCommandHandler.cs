/*
 * Renames the branch identified by the command's Id to NewName in a VCS write transaction labelled
 * RenamingBranch, on the repository scoped to the current project.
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
    internal sealed class ConcurrentRenameBranchCommandHandler : 
        IConcurrentRepositoryCommandHandler<EmptyOutput, RenameBranchCommand>
    {
        private readonly IConcurrentRepository _repository;

        public ConcurrentRenameBranchCommandHandler(IConcurrentRepository repository)
        {
            ThrowIf.Argument.IsNull(repository);
            _repository = repository;
        }

        public bool TryHandle(RenameBranchCommand input, out EmptyOutput output)
        {
            ThrowIf.Argument.IsNull(input);
            // The transaction's boolean is discarded. TryHandle returns true whenever this call
            // finishes without throwing, so for this command only an exception signals failure to
            // the caller.
            _repository.TryExecuteVCSWriteTransaction(
                vcsWriteConnection => vcsWriteConnection.RenameBranch(input.Id, input.NewName),
                ModelsRepository.DataProvider.TransactionDescriptions.TransactionDescription.RenamingBranch);
            output = default;
            return true;
        }
    }
}
