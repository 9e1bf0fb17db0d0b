/*
 * Copies the products and custom families selected from an external project into the current
 * project repository. Each call creates a child lifetime scope, opens the external repository for
 * read inside it, and disposes the scope on return. Ids are first read from the external source
 * through two selections, products then custom families, and both must succeed. One transaction on
 * the current repository then imports the products and after them the custom families. Every
 * failure, whether in opening, selecting or the transaction, returns true with a failed output
 * that carries a message.
 */
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Cloning.Data;
using Eldeza.Editor.Basic.Events.ProjectImport;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Cloning;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Products;
using Eldeza.ProductCategorization.Data;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.ServerUtils;
using Eldeza.ServerUtils.ImportToProject;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using GS = Eldeza.Editor.Basic.Reactors.Resources.Strings;

namespace Eldeza.Editor.Basic.Reactors.ProjectImport;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentImportObjectsFromExternalToNewRepositoryCommandHandler :
    IConcurrentRepositoryCommandHandler<
        IFallibleCommandOutput<EmptyOutput>,
        ImportObjectsFromExternalToNewRepositoryCommand>
{
    /// <summary>
    /// Parent scope from which each call creates the short-lived scope that holds the opened
    /// external repository.
    /// </summary>
    private readonly ILifetime _lifetime;

    private readonly IConcurrentExternalRepositoryStorage _storage;

    private readonly IConcurrentImportToProjectRepositoryHelper _importHelper;

    private readonly IConcurrentRepository _repository;

    private readonly IConcurrentProductCategoryHierarchyProvider _categoryHierarchyProvider;

    public ConcurrentImportObjectsFromExternalToNewRepositoryCommandHandler(ILifetime lifetime,
        IConcurrentExternalRepositoryStorage storage,
        IConcurrentImportToProjectRepositoryHelper importHelper,
        IConcurrentRepository repository,
        IConcurrentProductCategoryHierarchyProvider categoryHierarchyProvider)
    {
        ThrowIf.Argument.IsNull(lifetime);
        ThrowIf.Argument.IsNull(storage);
        ThrowIf.Argument.IsNull(importHelper);
        ThrowIf.Argument.IsNull(repository);
        ThrowIf.Argument.IsNull(categoryHierarchyProvider);

        _lifetime = lifetime;
        _storage = storage;
        _importHelper = importHelper;
        _repository = repository;
        _categoryHierarchyProvider = categoryHierarchyProvider;
    }

    public bool TryHandle(ImportObjectsFromExternalToNewRepositoryCommand input,
        out IFallibleCommandOutput<EmptyOutput> output)
    {
        ThrowIf.Argument.IsNull(input);

        // The descriptor opened below belongs to this scope, so the reading and the transaction
        // both run before it is disposed at the end of the method.
        using var repositoryLifetime = _lifetime.CreateLifetime();

        // On failure the storage supplies an error text, which is wrapped into the localized
        // failure message.
        if (!_storage.OpenExistingRepositoryForRead(repositoryLifetime, input.ExternalProjectPath).TryGetData(
                out var descriptor, out var errorMessage))
        {
            output = FallibleCommandOutput.Fail(GS.FailedToOpenExternalRepositoryForTheReason(errorMessage));

            return true;
        }

        // Selection runs outside the transaction; only the resulting id lists are carried into it.
        if (!TryGetObjectsFromExternalRepository(descriptor, out var objectsToImport))
        {
            output = FallibleCommandOutput.Fail(GS.FailedToGetObjectsFromExternalRepository);

            return true;
        }

        // A failed or rolled-back transaction becomes a failed output with true returned, like the
        // failures above.
        var transactionResult = TryExecuteImportTransaction(descriptor, objectsToImport);

        output = transactionResult
            ? FallibleCommandOutput.Success()
            : FallibleCommandOutput.Fail(GS.FailedToGetObjectsFromExternalRepository);

        return true;
    }

    private bool TryGetObjectsFromExternalRepository(ExternalReadAccessRepositoryDescriptor descriptor,
        out (ConstantList<InstanceId> productsToImport, ConstantList<InstanceId> customFamiliesToImport)
            objectsToImport)
    {
        // Short-circuits: if the product selection fails, custom families are not read. Either
        // failure leaves both id lists at their default values.
        if (!TryGetProductsToImport(descriptor, out var productsToImport) ||
            !TryGetCustomFamiliesToImport(descriptor, out var customFamiliesToImport))
        {
            objectsToImport = default;

            return false;
        }

        // Only the ids are kept from the descriptions; the transaction uses them to select the
        // same objects again from the source.
        objectsToImport.productsToImport = productsToImport.ToConstantList(
            description => description.Id);
        objectsToImport.customFamiliesToImport = customFamiliesToImport.ToConstantList(
            description => description.Id);

        return true;
    }

    /// <summary>
    /// Both imports share one transaction and one cloning access obtained once from the connection.
    /// Each uses ImportStrategy.SkipObjectIfExist and a reimport map built from
    /// default(ReimportStrategy), unlike the component import, which uses RestoreOrCloneObject and
    /// the command's map.
    /// </summary>
    private bool TryExecuteImportTransaction(ExternalReadAccessRepositoryDescriptor descriptor,
        (ConstantList<InstanceId> productsToImport, ConstantList<InstanceId> customFamiliesToImport)
            objectsToImport) =>
        _repository.TryExecuteTransaction(
            connection =>
            {
                var repositoryConnection = connection.GetCloningRepositoryAccess();

                _importHelper.ImportFrom(
                    descriptor,
                    sourceRepositoryConnection =>
                        sourceRepositoryConnection.Select<IReadOnlyProduct>(
                            objectsToImport.productsToImport),
                    repositoryConnection,
                    new CloningParameters().WithReimportStrategyMap(
                        new ReimportStrategyMap(default(ReimportStrategy))),
                    ImportStrategy.SkipObjectIfExist);

                _importHelper.ImportFrom(
                    descriptor,
                    sourceRepositoryConnection => sourceRepositoryConnection.Select<IReadOnlyCustomFamilyDescription>(
                        objectsToImport
                            .customFamiliesToImport),
                    repositoryConnection,
                    new CloningParameters().WithReimportStrategyMap(
                        new ReimportStrategyMap(default(ReimportStrategy))),
                    ImportStrategy.SkipObjectIfExist);
            },
            TransactionDescription.ImportObjectsFromExternalRepository);

    /// <summary>
    /// Products are chosen with the help of the category hierarchy provider. Custom families below
    /// pass the selector method group directly, with no extra input.
    /// </summary>
    private bool TryGetProductsToImport(ExternalReadAccessRepositoryDescriptor descriptor,
        out ConstantList<ImportedRepositoryObjectDescription> productsToImport) =>
        _importHelper.TryGetObjectsFromRepository(descriptor,
            connection => RepositoryObjectsSelector.SelectProducts(connection, _categoryHierarchyProvider),
            out productsToImport);

    private bool TryGetCustomFamiliesToImport(ExternalReadAccessRepositoryDescriptor descriptor,
        out ConstantList<ImportedRepositoryObjectDescription> customFamiliesToImport) =>
        _importHelper.TryGetObjectsFromRepository(descriptor,
            RepositoryObjectsSelector.SelectCustomFamilies,
            out customFamiliesToImport);
}
