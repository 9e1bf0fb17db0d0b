/*
 * Exports a product from the current project repository into an external repository opened for
 * writing. Inside one destination transaction, TryHandle reads the exported product and its
 * companion products through a read connection on the current repository. It then clones, with new
 * ids forced, each product the cloner cannot already translate into the destination. Every outcome
 * returns true with a fallible output: either success, or a failure message for an inaccessible
 * repository, a missing product or graphic symbols that could not be copied.
 */
using System.Collections.Generic;
using Eldeza.Cloning.Data;
using Eldeza.Editor.Basic.Events.ProjectExport;
using Eldeza.Editor.Basic.Reactors.Resources;
using Eldeza.GraphicSymbol;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Cloning;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.ServerUtils;
using Eldeza.ServerUtils.ImportToProject;

namespace Eldeza.Editor.Basic.Reactors.ProjectExport;

[global::Eldeza.Core.Container.Attributes.InstancePerMatchingLifetimeScope(typeof(global::Eldeza.Core.Container.LifetimeScopes.IProjectLifetimeTag))]
internal sealed class ConcurrentExportProductRepositoryCommandHandler : IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, ExportProductRepositoryCommand>
{
    private readonly IConcurrentRepository _currentRepository;

    private readonly IConcurrentExternalRepositoryStorage _repositoryStorage;

    private readonly ICloner _cloner;

    private readonly IConcurrentImportCompanionProductsAggregator _companionProductsAggregator;

    public ConcurrentExportProductRepositoryCommandHandler(IConcurrentRepository currentRepository, IConcurrentExternalRepositoryStorage repositoryStorage, ICloner cloner, IConcurrentImportCompanionProductsAggregator companionProductsAggregator)
    {
        Guard.ThrowIf.Argument.IsNull(cloner);
        Guard.ThrowIf.Argument.IsNull(repositoryStorage);
        Guard.ThrowIf.Argument.IsNull(currentRepository);
        Guard.ThrowIf.Argument.IsNull(companionProductsAggregator);
        _currentRepository = currentRepository;
        _repositoryStorage = repositoryStorage;
        _cloner = cloner;
        _companionProductsAggregator = companionProductsAggregator;
    }

    public bool TryHandle(ExportProductRepositoryCommand input, out IFallibleCommandOutput<EmptyOutput> output)
    {
        Guard.ThrowIf.Argument.IsNull(input);
        bool productFound;
        try
        {
            if (!_repositoryStorage.TryGetWriteAccessRepository(input.RepositoryDescriptor!, out IExternalWriteAccessRepository destinationRepository))
            {
                output = FallibleCommandOutput.Fail(Strings.CannotAccessExternalRepository);
                return true;
            }

            // This is set to true before the transaction so that it turns false only when the
            // lambda runs and finds no product. If the lambda never runs, the outcome falls to the
            // transaction check.
            productFound = true;
            bool transactionSucceeded = destinationRepository.TryExecuteTransaction((RepositoryWriteAccess destinationConnection) =>
            {
                using IRepositoryReadConnection readConnection = _currentRepository.ReadConnection();
                // The read connection is disposed when the lambda ends, after the companion loop.
                // The lazily produced companions are therefore read while it is still open.
                if (!readConnection.TryGetProduct(input.ExportedProductId, out IReadOnlyProduct product))
                {
                    productFound = false;
                    return;
                }

                ICloningRepositoryAccess destinationFamilyVersionsAccess = destinationConnection.GetCloningRepositoryAccess();
                // WithCompanionProducts is lazy, so the exported product is checked and possibly
                // cloned before the aggregator is asked for its companions.
                foreach (IReadOnlyProduct companionProduct in WithCompanionProducts(readConnection, product))
                {
                    // Products the cloner can already translate into the destination are skipped;
                    // only unmatched ones reach RestoreOrCloneModel.
                    if (!IsAlreadyInDestination(destinationFamilyVersionsAccess, companionProduct))
                    {
                        _cloner.RestoreOrCloneModel(destinationFamilyVersionsAccess, companionProduct, forceGeneratingNewId: true, new CloningParameters());
                    }
                }
            }, new TransactionInfo(TransactionDescription.ComponentExport, TransactionMode.Default));

            // The missing-product check comes before the transaction check, so a product that was
            // not found reports CannotAccessProduct whatever the transaction returned.
            if (!productFound)
            {
                output = FallibleCommandOutput.Fail(RepositoryCommands.Base.Resources.Strings.CannotAccessProduct);
                return true;
            }

            if (!transactionSucceeded)
            {
                output = FallibleCommandOutput.Fail(Strings.CannotAccessExternalRepository);
                return true;
            }
        }
        catch (CannotCloneGraphicSymbolException ex)
        {
            // Only this exception becomes a failure output. Its symbol names are joined with a
            // comma and a space, so names A and B appear as "A, B" in the message. Other
            // exceptions propagate to the caller.
            output = FallibleCommandOutput.Fail(Strings.FailedToCopyGraphicSymbols(string.Join(", ", ex.FailedToCopyGraphicSymbols.AsReadOnly())));
            return true;
        }

        output = FallibleCommandOutput.Success();
        return true;
    }

    private IEnumerable<IReadOnlyProduct> WithCompanionProducts(IRepositoryReadAccess currentRepositoryReadAccess, IReadOnlyProduct exportedProduct)
    {
        // The exported product is yielded first. Companion ids that do not resolve in the current
        // repository are skipped without error.
        yield return exportedProduct;
        IEnumerable<ProductId> companionProducts = _companionProductsAggregator.GetCompanionProducts(currentRepositoryReadAccess, exportedProduct);
        foreach (ProductId companionProductId in companionProducts)
        {
            if (currentRepositoryReadAccess.TryGetProduct(companionProductId, out var product))
            {
                yield return product;
            }
        }
    }

    private bool IsAlreadyInDestination(ICloningRepositoryAccess destinationAccess, IReadOnlyProduct product)
    {
        IReadOnlyProduct translatedProduct;
        // Only the bool is used; the translated product is discarded.
        return _cloner.TryTranslateModel(destinationAccess, product, out translatedProduct);
    }
}
