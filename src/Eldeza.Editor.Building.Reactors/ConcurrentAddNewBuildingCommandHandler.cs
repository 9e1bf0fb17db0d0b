/*
 * Supplies the building-specific steps of a product instance insertion: which product to insert,
 * how insertion errors read, and what to write on the new instance. The product comes from the
 * command's building product id. The inserted instance's graphic model gets an unrotated
 * transformation at the insert position, and its building family gets the command's name.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Reactors.InsertProductInstance;
using Eldeza.Editor.Basic.Reactors.Resources;
using Eldeza.Editor.Building.Events;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Building;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Editor.Building.Reactors;

/// <summary>
/// Handles <see cref="AddNewBuildingCommand"/>: inserts an instance of the building product into the
/// product on the view at the insert position, with the axes unturned, and writes the building's
/// name; a failure rolls the transaction back and answers with its error.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentAddNewBuildingCommandHandler
    : ConcurrentInsertProductInstanceCommandHandlerBase<AddNewBuildingCommand>
{
    /// <summary>
    /// Passes its dependencies and the adding-new-building transaction description to the base,
    /// with no checks of its own.
    /// </summary>
    public ConcurrentAddNewBuildingCommandHandler(
        IConcurrentRepository repository,
        IProductInstanceInserter productInstanceInserter)
        : base(repository, productInstanceInserter, TransactionDescription.AddingNewBuilding)
    {
    }

    protected override bool TryGetInsertedProduct(
        RepositoryWriteAccess writeAccess,
        AddNewBuildingCommand command,
        [MaybeNullWhen(false)] out IProduct product,
        [MaybeNullWhen(true)] out string errorMessage)
    {
        Guard.ThrowIf.Argument.IsNull(command);

        // If the building product id is not found, the components-not-found message is returned;
        // otherwise the message is null.
        errorMessage = writeAccess.TryGetProduct(command.BuildingProductId, out product) ? null : Strings.OneOrMoreComponentsNotFound;
        // Success is read from the null message, which keeps the out values consistent with the
        // MaybeNullWhen attributes.
        return errorMessage is null;
    }

    /// <summary>
    /// Wraps the inserter's error description in the cannot-insert-component message.
    /// </summary>
    protected override string FormatInsertionError(string errorDescription) =>
        Strings.CantInsertComponentInstance(errorDescription);

    protected override void OnInstanceInserted(
        AddNewBuildingCommand command,
        IProduct destinationProduct,
        IProductInstance productInstance,
        IProductView productView)
    {
        Guard.ThrowIf.Argument.IsNull(command);
        Guard.ThrowIf.Argument.IsNull(productInstance);

        var position = command.InsertPosition;
        // The origin is the insert position and the axes are global X, Y and Z, so the building is
        // placed without rotation.
        productInstance.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().EditableFacade()
            .SetProperty(m => m.Transformation, new TransformationMatrix(position, Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis));
        // The name is written on the inserted instance's building family, not on the building
        // product, so each instance carries its own name.
        productInstance.GetPredefinedFamilyOrThrow<IBuilding>().EditableFacade()
            .SetProperty(b => b.BuildingName, command.BuildingName);
    }
}
