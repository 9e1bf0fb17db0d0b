/*
 * Imports chosen products into the current project repository after widening the chosen set with
 * companion products. The widening runs through the import helper over a read connection to the
 * source repository; if it fails, the command's own ids are used instead. Then, in one transaction
 * on the project repository, the helper copies the selected products through cloning access, using
 * the restore-or-clone strategy. A graphic symbol that cannot be cloned is turned into a failed
 * output that lists those symbols, instead of an exception.
 */
using Eldeza.Cloning.Data;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.ProjectImport;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Cloning;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.ProductCategorization.Data;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.ServerUtils.ImportToProject;
using Prisarix.Common.Guard;

namespace Eldeza.Editor.Basic.Reactors.ProjectImport;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
public sealed class ConcurrentImportComponentsToProjectCommandHandler :
    IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, ImportComponentsToProjectCommand>
{
    private readonly IConcurrentImportToProjectRepositoryHelper _importHelper;

    private readonly IConcurrentRepository _repository;

    private readonly IConcurrentImportCompanionProductsAggregator _companionProductsAggregator;

    public ConcurrentImportComponentsToProjectCommandHandler(
        IConcurrentImportToProjectRepositoryHelper importHelper,
        IConcurrentRepository repository,
        IConcurrentImportCompanionProductsAggregator companionProductsAggregator)
    {
        ThrowIf.Argument.IsNull(repository);
        ThrowIf.Argument.IsNull(importHelper);
        ThrowIf.Argument.IsNull(companionProductsAggregator);

        _importHelper = importHelper;
        _repository = repository;
        _companionProductsAggregator = companionProductsAggregator;
    }

    public bool TryHandle(ImportComponentsToProjectCommand input,
        out IFallibleCommandOutput<EmptyOutput> output)
    {
        ThrowIf.Argument.IsNull(input);

        if (!_importHelper.TryGetObjectsFromRepository(
                input.RepositoryDescriptor,
                (IRepositoryReadConnection sourceConnection) =>
                    RepositoryObjectsSelector.ExtendWithCompanionProducts(
                        sourceConnection, input.SourceObjectsIds, _companionProductsAggregator),
                out var extendedSourceObjectsIds))
        {
            // A failed companion lookup does not fail the command; the import goes ahead with only
            // the requested ids.
            extendedSourceObjectsIds = input.SourceObjectsIds;
        }

        try
        {
            // The selector reads the extended id list captured above, and the cloning parameters
            // carry the command's graphic-symbol skip settings and reimport strategy map.
            var result = _repository.TryExecuteTransaction(connection =>
                _importHelper.ImportFrom(
                    input.RepositoryDescriptor,
                    sourceRepositoryConnection =>
                        sourceRepositoryConnection.Select<IReadOnlyProduct>(extendedSourceObjectsIds),
                    connection.GetCloningRepositoryAccess(),
                    new CloningParameters()
                        .WithGraphicSymbolSkipParameters(input.GraphicSymbolSkipParameters)
                        .WithReimportStrategyMap(input.ReimportStrategyMap),
                    ImportStrategy.RestoreOrCloneObject),
                TransactionDescription.ComponentImport);

            // The output is success whenever no exception escapes, while the return value carries
            // the transaction's own result, so callers need both.
            output = FallibleCommandOutput.Success();

            return result;
        }
        catch (GraphicSymbol.CannotCloneGraphicSymbolException ex)
        {
            // This case counts as handled: the method returns true, and the failed output carries
            // the symbols that could not be copied.
            output = FallibleCommandOutput.Fail<EmptyOutput>(ex.FailedToCopyGraphicSymbols.AsReadOnly());

            return true;
        }
    }
}
