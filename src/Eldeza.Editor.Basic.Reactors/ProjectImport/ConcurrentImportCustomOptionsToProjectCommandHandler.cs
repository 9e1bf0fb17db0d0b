/*
 * Imports the chosen custom family descriptions from the source repository into the open project.
 * TryHandle selects the requested ids from the source named by the command's descriptor. It then
 * clones them through the target's cloning access inside one transaction labelled as a custom
 * options import.
 */
using Eldeza.Cloning.Data;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.ProjectImport;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Cloning;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Families;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.ServerUtils.ImportToProject;
using Prisarix.Common.Guard;

namespace Eldeza.Editor.Basic.Reactors.ProjectImport;

/// <summary>
/// Imports the chosen custom options into the open project inside a single transaction.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
public sealed class ConcurrentImportCustomOptionsToProjectCommandHandler :
    IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, ImportCustomOptionsToProjectCommand>
{
    /// <summary>
    /// Reads the source repository named by the command's descriptor and clones the selected
    /// objects into the target access it is given.
    /// </summary>
    private readonly IConcurrentImportToProjectRepositoryHelper _importHelper;

    /// <summary>
    /// The open project's repository; its transaction wraps the whole import.
    /// </summary>
    private readonly IConcurrentRepository _repository;

    public ConcurrentImportCustomOptionsToProjectCommandHandler(
        IConcurrentImportToProjectRepositoryHelper importHelper,
        IConcurrentRepository repository)
    {
        ThrowIf.Argument.IsNull(repository);
        ThrowIf.Argument.IsNull(importHelper);

        _importHelper = importHelper;
        _repository = repository;
    }

    /// <summary>
    /// Unlike the components handler, no companion products are added and no graphic symbol skip
    /// parameters are set.
    /// </summary>
    public bool TryHandle(ImportCustomOptionsToProjectCommand input,
        out IFallibleCommandOutput<EmptyOutput> output)
    {
        ThrowIf.Argument.IsNull(input);

        // Objects that already exist are restored or cloned according to the command's reimport
        // strategy map.
        var result = _repository.TryExecuteTransaction(connection =>
            _importHelper.ImportFrom(
                input.RepositoryDescriptor,
                sourceRepositoryConnection =>
                    sourceRepositoryConnection.Select<IReadOnlyCustomFamilyDescription>(input.SourceObjectsIds),
                connection.GetCloningRepositoryAccess(),
                new CloningParameters().WithReimportStrategyMap(input.ReimportStrategyMap),
                    ImportStrategy.RestoreOrCloneObject),
            TransactionDescription.CustomOptionsImport);

        // The output is always a success here; whether the transaction ran is told only by the
        // returned flag, so callers must check both.
        output = FallibleCommandOutput.Success();

        return result;
    }
}
