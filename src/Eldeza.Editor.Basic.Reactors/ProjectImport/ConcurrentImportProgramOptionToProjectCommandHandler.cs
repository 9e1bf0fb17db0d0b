/*
 * Imports the program family named by the command's facade id into the current project repository
 * within one transaction. The helper's result is captured from inside the transaction callback and
 * combined with the commit flag to form the return value.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.ProjectImport;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.ServerUtils.ProgramRepository;
using Prisarix.Common.Guard;

namespace Eldeza.Editor.Basic.Reactors.ProjectImport;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
public sealed class ConcurrentImportProgramOptionToProjectCommandHandler :
    IConcurrentRepositoryCommandHandler<EmptyOutput, ImportProgramOptionToProjectCommand>
{
    private readonly IConcurrentProgramRepositoriesImportHelper _repositoriesImportHelper;

    private readonly IConcurrentRepository _repository;

    public ConcurrentImportProgramOptionToProjectCommandHandler(
        IConcurrentProgramRepositoriesImportHelper repositoriesImportHelper,
        IConcurrentRepository repository)
    {
        ThrowIf.Argument.IsNull(repository);
        ThrowIf.Argument.IsNull(repositoriesImportHelper);

        _repositoriesImportHelper = repositoriesImportHelper;
        _repository = repository;
    }

    public bool TryHandle(ImportProgramOptionToProjectCommand input,
        out EmptyOutput output)
    {
        ThrowIf.Argument.IsNull(input);

        // Stays false unless the transaction callback assigns the helper's result.
        var result = false;

        // Succeeds only when the program family import succeeded and the transaction committed.
        var committed = _repository.TryExecuteTransaction(connection =>
            {
                result =
                    _repositoriesImportHelper.TryImportProgramFamily(input.FacadeId,
                        connection.GetCloningRepositoryAccess());
            },
            TransactionDescription.CustomOptionsImport);

        // The output carries no data; only the return value reports success.
        output = new EmptyOutput();

        // For example, a committed transaction whose family import returned false still yields
        // false.
        return committed && result;
    }
}
