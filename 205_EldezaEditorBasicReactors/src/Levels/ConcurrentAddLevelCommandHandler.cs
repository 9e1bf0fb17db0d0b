using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Levels;
using Eldeza.Editor.Basic.Reactors.Resources;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;

namespace Eldeza.Editor.Basic.Reactors.Levels;

/// <summary>
/// Handles <see cref="AddLevelCommand"/>: inserts an instance of the level product into the product
/// on the view, places it by the command's transformation and writes the level's number and name;
/// a failure rolls the transaction back and answers with its error.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentAddLevelCommandHandler
    : IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<ProductInstanceId>, AddLevelCommand>
{
    private readonly IConcurrentRepository _repository;
    private readonly IProductInstanceInserter _productInstanceInserter;

    public ConcurrentAddLevelCommandHandler(
        IConcurrentRepository repository,
        IProductInstanceInserter productInstanceInserter)
    {
        Guard.ThrowIf.Argument.IsNull(repository);
        Guard.ThrowIf.Argument.IsNull(productInstanceInserter);

        _repository = repository;
        _productInstanceInserter = productInstanceInserter;
    }

    public bool TryHandle(AddLevelCommand input, out IFallibleCommandOutput<ProductInstanceId> output)
    {
        Guard.ThrowIf.Argument.IsNull(input);

        ProductInstanceId levelId = default;
        string? error = null;
        var executed = _repository.TryExecuteTransaction(writeAccess =>
            {
                if (!writeAccess.TryGetProduct(input.ProductId, out var product)
                    || !writeAccess.TryGetProduct(input.LevelProductId, out var levelProduct))
                {
                    error = Strings.OneOrMoreComponentsNotFound;
                }
                else if (!writeAccess.TryGetProductView(input.ViewId, out var view))
                {
                    error = Strings.CannotAccessProductView;
                }
                else if (!_productInstanceInserter.TryAddProductInstance(
                             product, levelProduct, view, out var level, out var insertionError))
                {
                    error = Strings.CantInsertComponentInstance(insertionError);
                }
                else
                {
                    level.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().EditableFacade()
                        .SetProperty(m => m.Transformation, input.Transformation);
                    var levelFacade = level.GetPredefinedFamilyOrThrow<ILevel>().EditableFacade();
                    levelFacade.SetProperty(l => l.Label, input.LevelNumber);
                    levelFacade.SetProperty(l => l.LevelName, input.LevelName);
                    levelId = level.Id;
                    return;
                }

                writeAccess.Rollback();
            },
            TransactionDescription.AddingLevel);

        // A rolled back insertion still answers, with its error; a transaction that did not run does not.
        output = new FallibleCommandOutput<ProductInstanceId>(
            error is null, levelId, error is null ? Array.Empty<string>() : new[] { error });
        return executed || error is not null;
    }
}
