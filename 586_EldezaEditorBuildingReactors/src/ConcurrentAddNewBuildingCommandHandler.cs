using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Reactors.Resources;
using Eldeza.Editor.Building.Events;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Building;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Editor.Building.Reactors;

/// <summary>
/// Handles <see cref="AddNewBuildingCommand"/>: inserts an instance of the building product into the
/// product on the view at the insert position, with the axes unturned, and writes the building's
/// name; a failure rolls the transaction back and answers with its error.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentAddNewBuildingCommandHandler
    : IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<ProductInstanceId>, AddNewBuildingCommand>
{
    private readonly IConcurrentRepository _repository;
    private readonly IProductInstanceInserter _productInstanceInserter;

    public ConcurrentAddNewBuildingCommandHandler(
        IConcurrentRepository repository,
        IProductInstanceInserter productInstanceInserter)
    {
        Guard.ThrowIf.Argument.IsNull(repository);
        Guard.ThrowIf.Argument.IsNull(productInstanceInserter);

        _repository = repository;
        _productInstanceInserter = productInstanceInserter;
    }

    public bool TryHandle(AddNewBuildingCommand input, out IFallibleCommandOutput<ProductInstanceId> output)
    {
        Guard.ThrowIf.Argument.IsNull(input);

        ProductInstanceId buildingId = default;
        string? error = null;
        var executed = _repository.TryExecuteTransaction(writeAccess =>
            {
                if (!writeAccess.TryGetProduct(input.ProductId, out var product)
                    || !writeAccess.TryGetProduct(input.BuildingProductId, out var buildingProduct))
                {
                    error = Strings.OneOrMoreComponentsNotFound;
                }
                else if (!writeAccess.TryGetProductView(input.ViewId, out var view))
                {
                    error = Strings.CannotAccessProductView;
                }
                else if (!_productInstanceInserter.TryAddProductInstance(
                             product, buildingProduct, view, out var building, out var insertionError))
                {
                    error = Strings.CantInsertComponentInstance(insertionError);
                }
                else
                {
                    var position = input.InsertPosition;
                    building.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().EditableFacade()
                        .SetProperty(m => m.Transformation,
                            new TransformationMatrix(position, Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis));
                    building.GetPredefinedFamilyOrThrow<IBuilding>().EditableFacade()
                        .SetProperty(b => b.BuildingName, input.BuildingName);
                    buildingId = building.Id;
                    return;
                }

                writeAccess.Rollback();
            },
            TransactionDescription.AddingNewBuilding);

        // A rolled back insertion still answers, with its error; a transaction that did not run does not.
        output = new FallibleCommandOutput<ProductInstanceId>(
            error is null, buildingId, error is null ? Array.Empty<string>() : new[] { error });
        return executed || error is not null;
    }
}
