/*
 * Supplies the room-specific hooks of the shared product-instance insert handler for
 * AddNewRoomCommand: which product to insert, how an insertion error is worded, and what to write
 * into the new instance. The room product is looked up by the command's RoomProductId in the same
 * write access. The new instance's room family gets the command's number, name, height and an
 * outline built from its reference points. One handler lives per project lifetime scope.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Reactors.InsertProductInstance;
using Eldeza.Editor.Basic.Reactors.Resources;
using Eldeza.Editor.Room.Events;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Editor.Room.Reactors;

/// <summary>
/// Handles <see cref="AddNewRoomCommand"/>: inserts an instance of the room product into the product on the view and
/// writes the room's number, name, height and outline, the outline raised by the offset when the offset is on; a
/// failure rolls the transaction back and answers with its error.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentAddNewRoomCommandHandler
    : ConcurrentInsertProductInstanceCommandHandlerBase<AddNewRoomCommand>
{
    /// <summary>
    /// Passes the base the AddingNewRoom transaction description, which labels the write.
    /// </summary>
    public ConcurrentAddNewRoomCommandHandler(
        IConcurrentRepository repository,
        IProductInstanceInserter productInstanceInserter)
        : base(repository, productInstanceInserter, TransactionDescription.AddingNewRoom)
    {
    }

    protected override bool TryGetInsertedProduct(
        RepositoryWriteAccess writeAccess,
        AddNewRoomCommand command,
        [MaybeNullWhen(false)] out IProduct product,
        [MaybeNullWhen(true)] out string errorMessage)
    {
        Guard.ThrowIf.Argument.IsNull(command);

        // A missing room product yields the shared "components not found" message; on success the
        // message stays null, and the return value tests exactly that.
        errorMessage = writeAccess.TryGetProduct(command.RoomProductId, out product) ? null : Strings.OneOrMoreComponentsNotFound;
        return errorMessage is null;
    }

    protected override string FormatInsertionError(string errorDescription) =>
        Strings.CantInsertComponentInstance(errorDescription);

    protected override void OnInstanceInserted(
        AddNewRoomCommand command,
        IProduct destinationProduct,
        IProductInstance productInstance,
        IProductView productView)
    {
        Guard.ThrowIf.Argument.IsNull(command);
        Guard.ThrowIf.Argument.IsNull(productInstance);

        // With the offset off, default is added instead, so only an enabled offset moves the
        // outline.
        var offset = command.IsOffsetEnabled ? command.Offset : default;
        // Only Z changes: with an offset of 0.5 m, a reference point (2, 3, 0) becomes (2, 3,
        // 0.5); X, Y and the point order are kept, and the result is a new list.
        var outline = command.ReferencePoints.Select(p => new Position3D(p.X, p.Y, p.Z + offset)).ToList();
        productInstance.GetPredefinedFamilyOrThrow<IRoom>().EditableFacade()
            .SetProperty(r => r.Number, command.Number)
            .SetProperty(r => r.Name, command.RoomName)
            .SetProperty(r => r.Height, command.Height)
            .SetProperty(r => r.ReferencePoints, outline);
    }
}
